/*
 * Plays level 1 and checks each enemy's behaviour through the three Animator booleans that Flags
 * reads, plus its rotation, its crouch flag and the children of its Bullet object. Time passes
 * only through "wait" lines and position changes only through "move" lines. Waits within one test
 * add up from the level start, so each assertion depends on the seconds summed before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level 1's enemies, in the builder's order: within 10 units of the player, in sight
/// within 25, in sight beyond 25, behind the crate, beyond 50.</summary>
public class EnemyAITests : Play
{
    /// <summary>
    /// Gives one bool per name in Scenes.EnemyFlags, in that order, read from the enemy's Animator;
    /// the three-entry patterns below are compared against it.
    /// </summary>
    static bool[] Flags(EnemyAI enemy)
    {
        return Scenes.EnemyFlags.Select(enemy.GetComponent<Animator>().GetBool).ToArray();
    }

    static readonly bool[] Firing = { true, false, false }, Suspicious = { false, true, false }, Idle = { false, false, false };

    [Fact]
    public void EnemiesEngageSuspectOrIdleByDistanceAndSight()
    {
        StartLevel(1);
        EnemyAI[] enemies = Enemies();
        Do("wait 3");
        bool[] firingAndSuspicious = { true, true, false };
        Assert.Equal(new[] { Firing, firingAndSuspicious, Suspicious, Suspicious, Idle }, enemies.Select(Flags));
        // A forward z below -0.99 means enemy 0 has turned to within about 8 degrees of the
        // negative z axis, since cos 8.1° is about 0.99.
        Assert.True((enemies[0].transform.rotation * Vector3.forward).z < -0.99f);
        Do("wait 8");
        Assert.True(enemies[0].GetComponent<Animator>().GetBool("crouch"));
        Assert.False(enemies[1].GetComponent<Animator>().GetBool("crouch"));

        Do("EnemyAI.FireAtPlayer");
        Assert.True(On(enemies[0].Bullet, 0));
        Do("EnemyAI.MuzzleClose");
        Assert.False(On(enemies[0].Bullet, 0));
        Do("EnemyAI.openFire");
        Assert.True(On(enemies[0].Bullet, 1));
        Do("EnemyAI.FireClose");
        Assert.False(On(enemies[0].Bullet, 1));
    }

    [Fact]
    public void NothingHappensBeforeThePlayerIsFoundOrOnceDead()
    {
        StartLevel(1);
        EnemyAI[] enemies = Enemies();
        Do("wait 0.9");
        Assert.All(enemies, e => Assert.Equal(Idle, Flags(e)));
        enemies[0].Health = 0;
        Do("wait 2.1");
        // At 3.0 s in total (0.9 + 2.1), the time when enemy 0 fires in the first test, enemy 0
        // with zero health stays idle and unturned.
        Assert.Equal(Idle, Flags(enemies[0]));
        Assert.Equal(Quaternion.identity, enemies[0].transform.rotation);
    }

    [Fact]
    public void IsFireEngagesAtAnyDistanceAndBeyond50AllFlagsGoOff()
    {
        StartLevel(1);
        EnemyAI[] enemies = Enemies();
        Do("wait 0.5");
        enemies[4].isFire = true;
        Do("wait 2.5");
        Assert.Equal(Firing, Flags(enemies[4]));
        enemies[4].isFire = false;
        Do("move 0 0 200", "wait 1");
        Assert.All(enemies, e => Assert.Equal(Idle, Flags(e)));
        // No wait follows the return move, so enemy 0 must be firing at once, 12 s after the far
        // move.
        Do("wait 11", "move 0 0 0");
        Assert.Equal(Firing, Flags(enemies[0]));
    }

    [Fact]
    public void ABlockedViewDropsTheEngagement()
    {
        StartLevel(1);
        EnemyAI behindCrate = Enemies()[3];
        Do("move 6 0 30", "wait 3");
        Assert.True(Flags(behindCrate)[0]);
        Do("move 0 0 0", "wait 1");
        Assert.Equal(Suspicious, Flags(behindCrate));
    }
}
