/*
 * Builds both scenes in code. Start clears the engine, registers Menu at build index 0 and Game at
 * index 1, and loads the menu at once. Each build method creates the scene's objects and fills the
 * fields that components read later. It then replaces the clicks table with that scene's buttons,
 * so a click command can reach only the loaded scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The scene files' part: the build list, and each scene's objects wired as its file would.</summary>
public static class Scenes
{
    // What each button's onClick calls in the loaded scene.
    public static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();

    // A clean engine with the build list set and the menu loaded.
    public static void Start()
    {
        Engine.Reset();
        // The order sets the build indices, so LoadScene(0) means Menu. LoadScene by name looks up
        // the same list.
        SceneManager.buildList = new (string, Action)[] { ("Menu", BuildMenu), ("Game", BuildGame) };
        SceneManager.LoadScene(0);
        // LoadScene only marks the scene as pending. Without Apply, Start would return with no
        // scene loaded.
        SceneManager.Apply();
    }

    /// <summary>
    /// AddComponent calls Awake at once, so any field set after Add is not yet set during Awake. It
    /// is set by the first frame, which calls Start.
    /// </summary>
    static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = position;
        return gameObject.AddComponent<T>();
    }

    public static void BuildMenu()
    {
        // Clearing drops the previous scene's buttons, whose components have been destroyed.
        clicks.Clear();
        var menu = Add<mainMenu>("Menu");
        Add<AudioSource>("Music").Play();
        // One Options object carries the three option components. The moveType component gets the
        // same Control dropdown that optionsMenu holds.
        var options = new GameObject("Options");
        var optionsMenu = options.AddComponent<optionsMenu>();
        optionsMenu.m_Dropdown = Add<TMP_Dropdown>("Difficulty");
        // This sets the default difficulty of 1 before any frame has run. MenuTests finds it
        // stored as diffValue after the first frame.
        optionsMenu.m_Dropdown.value = 1;
        optionsMenu.move_Dropdown = Add<TMP_Dropdown>("Control");
        optionsMenu.move_text = Add<TMP_Text>("ControlLabel");
        optionsMenu.move_text.text = "Control type";
        options.AddComponent<moveType>().m_Dropdown = optionsMenu.move_Dropdown;
        options.AddComponent<changeVolume>().volume = Add<Slider>("Volume");
        clicks["Play"] = menu.PlayGame;
        clicks["Levels"] = menu.PlayGameLevels;
        clicks["Quit"] = menu.QuitGame;
    }

    public static void BuildGame()
    {
        clicks.Clear();
        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        var movement = player.AddComponent<PlayerMovement>();
        movement.speed = 20;
        var collision = player.AddComponent<PlayerCollision>();
        // Eight objects, Car1 to Car8, all active when built. They are handed to the GameManager,
        // and GameTests expects only the saved car to stay active.
        var cars = Enumerable.Range(1, 8).Select(i => new GameObject("Car" + i)).ToArray();
        var follow = Add<FollowPlayer>("Main Camera");
        follow.player = player.transform;
        follow.offset = new Vector3(0, 2, -5);
        var gameManager = Add<GameManager>("GameManager");
        var adManager = Add<addMobManager>("AdManager");
        Add<EndTrigger>("End", new Vector3(0, 1, 300)).gameManager = gameManager;
        // Each tuple gives a name, a tag and a z position on the track at x 0, y 1: obstacles at
        // 60, 120 and 180, stars at 40 and 100. FindGameObjectsWithTag later finds these objects
        // by tag.
        foreach (var (name, tag, z) in new[] { ("Obstacle", "Obstacle", 60), ("Obstacle (1)", "Obstacle", 120),
            ("Obstacle (2)", "Obstacle", 180), ("Star", "Star", 40), ("Star (1)", "Star", 100) })
            Add<Collider>(name, new Vector3(0, 1, z)).gameObject.tag = tag;
        collision.starText = Add<Text>("StarText");
        collision.starText.text = "0";
        // Both panels start inactive, so GameObject.Find cannot see them until they are activated.
        collision.WinPanel = new GameObject("WinPanel") { active = false };
        collision.LoosePanel = new GameObject("LoosePanel") { active = false };
        collision.LoosePanelCount = Add<Text>("LoosePanelCount");
        // The countdown label starts at "5". The crash tests read it from here.
        collision.LoosePanelCount.text = "5";
        var continueButton = Add<Button>("ContinueButton");
        collision.motorAudio = Add<AudioSource>("MotorAudio");
        // The motor sound plays from the start of a run. A crash stops it, as GameTests checks.
        collision.motorAudio.Play();
        collision.starAudio = Add<AudioSource>("StarAudio");
        collision.kickAudio = Add<AudioSource>("KickAudio");
        collision.movement = movement;
        collision.addmbmng = adManager;
        gameManager.movement = movement;
        gameManager.addmbmng = adManager;
        gameManager.continueButton = continueButton;
        gameManager.cars = cars;
        // Restart and Home are bound to the GameManager's EndGame and backHome.
        clicks["Continue"] = gameManager.ContinueGame;
        clicks["Restart"] = gameManager.EndGame;
        clicks["Home"] = gameManager.backHome;
    }
}
