/*
 * Checks that the billboard copies the camera's facing only after about a second and then follows
 * a change within 0.02 s, and that Escape quits once starting the level has printed "ad loaded".
 */
using UnityEngine;
using Xunit;

public class SceneObjectTests : Play
{
    [Fact]
    public void TheBillboardFollowsTheCameraAfterItsDelay()
    {
        StartLevel(1);
        Transform billboard = GameObject.Find("Billboard").transform;
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Do("wait 1");
        Assert.Equal(Quaternion.identity, billboard.rotation);
        Do("wait 0.1");
        // Between 1.0 and 1.1 s the billboard starts matching the camera's forward vector.
        Assert.True(Vector3.Distance(camera.rotation * Vector3.forward, billboard.rotation * Vector3.forward) < 1e-4f);
        camera.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
        Do("wait 0.02");
        Assert.True(Vector3.Distance(new Vector3(-1, 0, 0), billboard.rotation * Vector3.forward) < 1e-4f);
    }

    [Fact]
    public void TheBackKeyQuitsWhenTheAdSdkDoesNotTakeIt()
    {
        Assert.Contains("ad loaded", Printed(() => StartLevel(1)));
        Assert.False(Engine.HasQuit);
        Do("key Escape");
        Assert.True(Engine.HasQuit);
    }
}
