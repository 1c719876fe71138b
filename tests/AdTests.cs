/*
 * Tests the ad flow with the same console commands a user types. The output of a command is
 * captured and searched for the "[ad]" lines printed by the ad classes. Each test begins in the
 * Game scene after one menu frame, a Play click and one game frame, and then checks PlayerPrefs
 * counters and which objects can still be found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests : SceneTest
{
    /// <summary>
    /// The base constructor has already run Scenes.Start, so these commands act on a freshly built
    /// menu.
    /// </summary>
    public AdTests() => Run("frames 1", "click Play", "frames 1");

    [Fact]
    public void ContinueShowsTheVideoSkippedEndsTheRunWatchedGoesOn()
    {
        // Restart reloads the scene and one frame starts it. The hit is a crash, and 30 frames
        // bring up the lose panel, which holds the Continue button.
        Run("click Restart", "frames 1", "hit Obstacle (1)", "frames 30");
        var output = Output("click Continue");
        Assert.Contains("[ad] banner hidden", output);
        Assert.Contains("[ad] rewarded video shown", output);
        // The obstacle hit is gone while the other obstacles remain.
        Assert.Null(GameObject.Find("Obstacle (1)"));
        Assert.NotNull(GameObject.Find("Obstacle"));
        Assert.Null(GameObject.Find("ContinueButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("continuedGame"));

        // A skipped video starts a new run: the obstacle is back and startedGame has reached 2.
        Run("ad skipped", "frames 1");
        Assert.NotNull(GameObject.Find("Obstacle (1)"));
        Assert.Equal(2, PlayerPrefs.GetInt("startedGame"));

        var collision = Get<PlayerCollision>("Player");
        Run("hit Obstacle (1)", "frames 30");
        Assert.True(collision.LoosePanel.active);
        // A watched video resumes the same run: movement is enabled again, the panel is hidden and
        // the countdown reads "5" once more.
        Run("click Continue", "ad watched", "frames 1");
        Assert.True(collision.movement.enabled);
        Assert.False(collision.LoosePanel.active);
        Assert.Equal("5", collision.LoosePanelCount.text);
        Assert.Null(GameObject.Find("Obstacle (1)"));
    }

    [Fact]
    public void EveryThirdRestartShowsTheInterstitialAndOfflineOnlyReloads()
    {
        // Three restarts show no interstitial and raise startedGame to 3. The fourth shows it and
        // sets the counter back to 1.
        Assert.DoesNotContain("interstitial", Output("click Restart", "frames 1", "click Restart", "frames 1", "click Restart", "frames 1"));
        Assert.Equal(3, PlayerPrefs.GetInt("startedGame"));
        var output = Output("click Restart");
        Assert.Contains("[ad] banner hidden", output);
        Assert.Contains("[ad] interstitial shown", output);
        Assert.Equal(1, PlayerPrefs.GetInt("startedGame"));

        // With the network off, a restart prints nothing and keeps the counter. The scene is still
        // rebuilt, so Find returns a different Player object.
        Run("network off", "frames 1");
        var player = GameObject.Find("Player");
        Assert.Empty(Output("click Restart"));
        Assert.Equal(1, PlayerPrefs.GetInt("startedGame"));
        Assert.NotSame(player, GameObject.Find("Player"));
    }

    [Fact]
    public void HomeHidesTheBannerAndLoadsTheMenu()
    {
        Assert.Contains("[ad] banner hidden", Output("click Home"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardedVideoIsReadyOnceRequested()
    {
        // Run applies the load after the command, so the new AdManager exists but has not had its
        // first frame. It reports a video ready only after one frame.
        Run("click Restart");
        var ads = Get<addMobManager>("AdManager");
        Assert.False(ads.rewardVideoIsLoaded());
        Run("frames 1");
        Assert.True(ads.rewardVideoIsLoaded());
    }
}
