/*
 * Drives GamePlayDesign through the menu's level start, "kill" lines and its button and pause
 * methods, then checks the HUD, the panels, the saved prefs and the scene index. Gold is paid at
 * 10 per kill: two kills at a fail save 20, and a five-kill clear saves 50. Panels that follow a
 * fail or a clear appear only after a delay of about 2 s of unpaused time, checked by waiting just
 * under and just over it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayDesignTests : Play
{
    /// <summary>
    /// The health bar is the Slider on the fourth child (index 3) of the first HUD object.
    /// </summary>
    static Slider Health(GamePlayDesign game) { return game.HUD[0].transform.GetChild(3).GetComponent<Slider>(); }

    [Fact]
    public void ALevelStartsFromTheMenuAndTheSave()
    {
        PlayerPrefs.SetFloat("sensitvity", 2f);
        PlayerPrefs.SetInt("autoaim", 1);
        PlayerPrefs.SetInt("music", 1);
        GamePlayDesign game = StartLevel(6);
        Assert.Equal(500f, game.player.transform.position.x);
        Assert.Equal("5", game.enemiesTargetText.text);
        Vector2 look = game.MousePad.GetComponent<vp_UITouchLook>().RotationSensitivity;
        // A saved sensitivity of 2 gives a look sensitivity of (2, 1): y is half of x, as 2.4
        // giving 1.2 shows further down.
        Assert.Equal(new[] { 2f, 1f }, new[] { look.x, look.y });
        Assert.False(game.AutoAim.GetComponent<vp_NGUICrosshair>().AssistedTargeting);
        Assert.Same(game.AutomAim[0], game.AutoAimButton.image.sprite);
        Assert.True(AudioListener.pause);
        Assert.Equal(new[] { false, true, false }, new[] { On(game.Environments, 0), On(game.Environments, 1), On(game.Environments, 2) });
        // Level 6 enables child 5, so LevelsToEnable is indexed by level minus one.
        Assert.True(On(game.LevelsToEnable, 5));
        Assert.False(On(game.LevelsToEnable, 0));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Together with level 6 giving environment 1 above, these cases place the switches between
    /// levels 5 and 6 and between 10 and 11.
    /// </summary>
    [Theory]
    [InlineData(5, 0)]
    [InlineData(10, 1)]
    [InlineData(11, 2)]
    public void TheEnvironmentFollowsTheLevel(int level, int environment)
    {
        Assert.True(On(StartLevel(level).Environments, environment));
    }

    [Fact]
    public void KillingEveryEnemyCompletesTheLevelOnce()
    {
        GamePlayDesign game = StartLevel(2);
        Do("kill", "kill", "kill");
        // With 5 enemies from StartLevel, 3 kills leave "2" on the target text.
        Assert.Equal("2", game.enemiesTargetText.text);
        Do("kill", "kill");
        Assert.False(game.HUD[0].activeSelf || game.HUD[1].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal("50", game.RewardText[1].text);
        Do("wait 1.9");
        Assert.False(game.LevelCompletePanel.activeSelf);
        Do("wait 0.2");
        Assert.True(game.LevelCompletePanel.activeSelf);
        // Gold is still 50 after 3 more seconds, so completion pays only once.
        Do("wait 3");
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void CompletingALowerLevelKeepsTheHighestReached()
    {
        PlayerPrefs.SetInt("levels", 5);
        StartLevel(2);
        Do("kill", "kill", "kill", "kill", "kill");
        Assert.Equal(5, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void AFailedLevelPaysTheKillsAndOffersASecondChance()
    {
        GamePlayDesign game = StartLevel(1);
        Do("kill", "kill", "GamePlayDesign.LevelFail");
        Assert.Equal(20, PlayerPrefs.GetInt("gold"));
        Assert.Equal("2", game.enemyKilledRewardText[0].text);
        Do("wait 2.1");
        Assert.True(game.LevelFailPanel.activeSelf);
        Do("GamePlayDesign.Buttons chance", "wait 1.4");
        Assert.False(game.RewardPanel.activeSelf);
        Do("wait 0.2");
        Assert.True(game.RewardPanel.activeSelf);
        Do("GamePlayDesign.Buttons close");
        Assert.False(game.RewardPanel.activeSelf);

        // Setting the static reward flag makes "chance" show the continue button instead of the
        // reward button.
        GamePlayDesign.reward = true;
        Do("GamePlayDesign.Buttons chance");
        Assert.False(game.rewardButton.activeSelf);
        Assert.True(game.contButton.activeSelf);

        Health(game).value = 10;
        Do("move 0 0 40", "GamePlayDesign.Buttons continue");
        Assert.True(game.HUD[0].activeSelf && game.HUD[1].activeSelf);
        Assert.False(game.LevelFailPanel.activeSelf);
        Assert.Equal(100f, Health(game).value);
        // Continue restores full health and puts the player back at z 0 after the move to z 40.
        Assert.Equal(0f, game.player.transform.position.z);
        Do("kill", "kill", "kill");
        Assert.Equal(1, PlayerPrefs.GetInt("levels"));
        // Gold ends at 50, as for an uninterrupted clear, so the 20 paid at the fail is not paid
        // twice; levels becomes 1 for level 1.
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void TheFailPanelWaitsWhileTheGameIsPaused()
    {
        GamePlayDesign game = StartLevel(1);
        Do("GamePlayDesign.LevelFail", "GamePlayDesign.Pause", "wait 3");
        // Pause sets the time scale to 0, so the fail panel's delay does not advance while paused;
        // after resuming, the panel shows within 2.1 s.
        Assert.False(game.LevelFailPanel.activeSelf);
        Do("GamePlayDesign.Resume", "wait 2.1");
        Assert.True(game.LevelFailPanel.activeSelf);
    }

    [Fact]
    public void PauseResumeAndTheGameButtons()
    {
        GamePlayDesign game = StartLevel(1);
        vp_UITouchLook look = game.MousePad.GetComponent<vp_UITouchLook>();
        Do("GamePlayDesign.Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.PausePanel.activeSelf);
        Assert.False(game.HUD[0].activeSelf);
        Do("GamePlayDesign.Resume");
        // Resuming without touching the slider keeps the fresh-save sensitivity of 1.
        Assert.Equal(1f, look.RotationSensitivity.x);
        Do("GamePlayDesign.Pause");
        game.slider.value = 2.4f;
        Do("GamePlayDesign.Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.PausePanel.activeSelf);
        Assert.Equal(2.4f, PlayerPrefs.GetFloat("sensitvity"));
        Assert.Equal(new[] { 2.4f, 1.2f }, new[] { look.RotationSensitivity.x, look.RotationSensitivity.y });

        Assert.True(game.AutoAim.GetComponent<vp_NGUICrosshair>().AssistedTargeting);
        Do("GamePlayDesign.Buttons autoaim");
        Assert.Equal(1, PlayerPrefs.GetInt("autoaim"));
        Assert.Same(game.AutomAim[0], game.AutoAimButton.image.sprite);
        Assert.False(game.AutoAim.GetComponent<vp_NGUICrosshair>().AssistedTargeting);

        // Retry loads a new GamePlayDesign at scene index 2; next and home both lead to scene
        // index 1, the index the menu is on before its second play.
        Do("GamePlayDesign.Buttons retry");
        Assert.NotSame(game, Host.Find<GamePlayDesign>());
        Assert.Equal(2, Application.loadedLevel);
        Do("GamePlayDesign.Buttons next");
        Assert.Equal(1, Application.loadedLevel);
        StartLevel(1);
        Do("GamePlayDesign.Buttons home");
        Assert.Equal(1, Application.loadedLevel);
    }
}
