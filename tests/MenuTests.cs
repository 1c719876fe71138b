using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins keep static state: one test at a time, each from a clean engine with the menu loaded.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests() => Scenes.Start();

    static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);

    static void ReloadMenu()
    {
        SceneManager.LoadScene(0);
        SceneManager.Apply();
        Run("frames 1");
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MenuStartAppliesSavedVolumeToEveryAudioSource()
    {
        Run("frames 1");
        Assert.Equal(5, PlayerPrefs.GetInt("volume"));
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);

        PlayerPrefs.SetInt("volume", 3);
        ReloadMenu();
        Assert.Equal(0.3f, Get<AudioSource>("Music").volume);
    }

    [Theory]
    [InlineData("Play", 1)]
    [InlineData("Levels", 2)]
    public void PlayButtonsStoreGameTypeAndLoadTheGame(string button, int gameType)
    {
        Run("frames 1", "click " + button);
        Assert.Equal(gameType, PlayerPrefs.GetInt("gameType"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitLogsAndQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        var (output, console) = (new StringWriter(), Console.Out);
        Console.SetOut(output);
        Run("click Quit");
        Console.SetOut(console);
        Assert.True(quit);
        Assert.Equal("QUIT", output.ToString().Trim());
    }

    [Fact]
    public void DifficultyIsStoredAndZeroHidesTheControlType()
    {
        Run("frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("diffValue"));
        Assert.NotNull(GameObject.Find("Control"));

        Run("select difficulty 0");
        Assert.Equal(0, PlayerPrefs.GetInt("diffValue"));
        Assert.Null(GameObject.Find("Control"));
        Assert.Null(GameObject.Find("ControlLabel"));

        ReloadMenu();
        Assert.Equal(0, Get<TMP_Dropdown>("Difficulty").value);
        Assert.Null(GameObject.Find("Control"));

        Run("select difficulty 2");
        Assert.NotNull(GameObject.Find("ControlLabel"));
    }

    [Fact]
    public void ControlTypeIsStoredAndRestored()
    {
        Run("frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("moveType"));

        Run("select control 1");
        Assert.Equal(1, PlayerPrefs.GetInt("moveType"));

        ReloadMenu();
        Assert.Equal(1, Get<TMP_Dropdown>("Control").value);
    }

    [Fact]
    public void VolumeSliderStoresRoundedValueAndAppliesIt()
    {
        PlayerPrefs.SetInt("volume", 4);
        Run("frames 1");
        Assert.Equal(4f, Get<UnityEngine.UI.Slider>("Volume").value);

        Run("slide 7.6");
        Assert.Equal(8, PlayerPrefs.GetInt("volume"));
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume);
    }
}
