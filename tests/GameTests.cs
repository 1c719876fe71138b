/*
 * Tests the game scene through console commands: choosing the car, driving, the camera following,
 * collecting stars, crashing and the countdown back to the menu, and reaching the end. Each test
 * starts after the menu's first frame, a Play click and the game's first frame. Results are read
 * from PlayerPrefs, component fields and which named objects Find can still see.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : SceneTest
{
    // The menu's first frame stores volume 5; then the game's first frame.
    public GameTests() => Run("frames 1", "click Play", "frames 1");

    /// <summary>
    /// Lists the names of active objects whose name starts with "Car", in scene order.
    /// </summary>
    static string[] ActiveCars() => Engine.objects.Where(o => o.name.StartsWith("Car") && o.active).Select(o => o.name).ToArray();

    [Fact]
    public void OnlyTheSavedCarIsActive()
    {
        // With no saved car, the first game frame stores 1 and leaves only Car1 active.
        Assert.Equal(1, PlayerPrefs.GetInt("defaultCar"));
        Assert.Equal(new[] { "Car1" }, ActiveCars());

        // A new value takes effect only when the scene is rebuilt, here by Restart.
        PlayerPrefs.SetInt("defaultCar", 3);
        Run("click Restart", "frames 1");
        Assert.Equal(new[] { "Car3" }, ActiveCars());
    }

    [Fact]
    public void PlayerDrivesOnAndTheCameraFollows()
    {
        Run("frames 50");
        var player = GameObject.Find("Player").transform;
        Assert.Equal(20.4f, player.position.z, 3); // 51 frames of 0.02 s at speed 20
        // The camera keeps the offset (0, 2, -5) set in Scenes.BuildGame.
        Assert.Equal(player.position + new Vector3(0, 2, -5), GameObject.Find("Main Camera").transform.position);
    }

    [Fact]
    public void StarIsCountedAndEveryStarDestroyed()
    {
        Run("hit Star");
        Assert.Equal(1, PlayerPrefs.GetInt("starValue"));
        Assert.Equal("1", Get<UnityEngine.UI.Text>("StarText").text);
        // The menu stored volume 5, which becomes an audio volume of 0.5.
        Assert.Equal(0.5f, Get<AudioSource>("StarAudio").volume);
        Assert.True(Get<AudioSource>("StarAudio").isPlaying);
        // Hitting one star removes every object tagged Star, including "Star (1)".
        Assert.Empty(GameObject.FindGameObjectsWithTag("Star"));
    }

    [Fact]
    public void CrashCountsDownToTheMenuAndANewRunStartsClean()
    {
        var collision = Get<PlayerCollision>("Player");
        // The crash stops the motor sound, plays the kick at the saved volume, halts the player
        // and stores startScoring as 0.
        Run("hit Obstacle (1)");
        Assert.False(collision.motorAudio.isPlaying);
        Assert.True(collision.kickAudio.isPlaying);
        Assert.Equal(0.5f, collision.kickAudio.volume);
        Assert.False(collision.movement.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("startScoring"));

        // The panel appears after 30 frames. After 220 frames in all the count reads "1", and
        // after 230 the menu is loaded.
        Run("frames 30");
        Assert.True(collision.LoosePanel.active);
        Assert.Equal("5", collision.LoosePanelCount.text);
        Run("frames 190");
        Assert.Equal("1", collision.LoosePanelCount.text);
        Run("frames 10");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Run("click Play", "frames 50");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(Get<PlayerCollision>("Player").LoosePanel.active);
        // The new run is built from scratch: the panel is hidden again and the player moves.
        Assert.True(GameObject.Find("Player").transform.position.z > 1);
    }

    [Fact]
    public void EnteringTheEndCompletesTheLevel()
    {
        // Entering the End trigger prints the end-of-level message.
        Assert.Contains("END LEVEL", Output("enter End"));
    }
}
