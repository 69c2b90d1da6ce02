/*
 * Checks the splash launcher: its object stays active and no scene is active for the first 2.5 s;
 * GameStart then becomes active between 3 and 3.2 s, and the launcher is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : SceneTest
{
    [Fact]
    public void SplashHoldsTheSceneForThreeSecondsThenActivatesIt()
    {
        GameStartLaunch launch = Scenes.Launch();
        GameObject splash = launch.obj;

        Host.Run(1);
        Assert.True(splash.activeSelf);
        Host.RunSeconds(2.5f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.True(splash.activeSelf);

        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "GameStart", 100));
        Assert.InRange(Time.time, 3f, 3.2f);
        Assert.False(launch);
    }
}
