/*
 * Tests the menu scene: stored volume, difficulty and control type, and the Play, Levels and Quit
 * buttons. There is no constructor, so each test begins right after Scenes.Start, with no frame
 * run yet. ReloadMenu rebuilds the menu and runs one frame, which shows whether a stored value is
 * read back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuStartAppliesSavedVolumeToEveryAudioSource()
    {
        // With nothing stored, the first frame saves volume 5 and sets the music to 5 / 10 = 0.5.
        Run("frames 1");
        Assert.Equal(5, PlayerPrefs.GetInt("volume"));
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);

        PlayerPrefs.SetInt("volume", 3);
        // The rebuilt menu reads the stored 3 and sets the music to 0.3.
        ReloadMenu();
        Assert.Equal(0.3f, Get<AudioSource>("Music").volume);
    }

    [Theory]
    [InlineData("Play", 1)]
    [InlineData("Levels", 2)]
    public void PlayButtonsStoreGameTypeAndLoadTheGame(string button, int gameType)
    {
        // Play stores gameType 1 and Levels stores 2. Either button then loads the Game scene.
        Run("frames 1", "click " + button);
        Assert.Equal(gameType, PlayerPrefs.GetInt("gameType"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitLogsAndQuits()
    {
        bool quit = false;
        // This handler is added next to the one in Program. The button's only output must be the
        // QUIT line.
        Application.quitting += () => quit = true;
        Assert.Equal("QUIT", Output("click Quit").Trim());
        Assert.True(quit);
    }

    [Fact]
    public void DifficultyIsStoredAndZeroHidesTheControlType()
    {
        Run("frames 1");
        // The Difficulty dropdown starts at 1 in BuildMenu, and the first frame stores that value.
        Assert.Equal(1, PlayerPrefs.GetInt("diffValue"));
        Assert.NotNull(GameObject.Find("Control"));

        // Difficulty 0 makes the Control dropdown and its label inactive, so Find no longer sees
        // them.
        Run("select difficulty 0");
        Assert.Equal(0, PlayerPrefs.GetInt("diffValue"));
        Assert.Null(GameObject.Find("Control"));
        Assert.Null(GameObject.Find("ControlLabel"));

        // After the reload the stored 0 is restored and the control type is hidden again.
        ReloadMenu();
        Assert.Equal(0, Get<TMP_Dropdown>("Difficulty").value);
        Assert.Null(GameObject.Find("Control"));

        // Choosing 2 shows the label again without waiting for a frame.
        Run("select difficulty 2");
        Assert.NotNull(GameObject.Find("ControlLabel"));
    }

    [Fact]
    public void ControlTypeIsStoredAndRestored()
    {
        Run("frames 1");
        // With nothing stored, the first frame saves control type 2.
        Assert.Equal(2, PlayerPrefs.GetInt("moveType"));

        Run("select control 1");
        Assert.Equal(1, PlayerPrefs.GetInt("moveType"));

        ReloadMenu();
        Assert.Equal(1, Get<TMP_Dropdown>("Control").value);
    }

    [Fact]
    public void VolumeSliderStoresRoundedValueAndAppliesIt()
    {
        // A stored 4 is read into the slider on the first frame.
        PlayerPrefs.SetInt("volume", 4);
        Run("frames 1");
        Assert.Equal(4f, Get<UnityEngine.UI.Slider>("Volume").value);

        // 7.6 is stored rounded as 8 and gives the music a volume of 0.8.
        Run("slide 7.6");
        Assert.Equal(8, PlayerPrefs.GetInt("volume"));
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume);
    }
}
