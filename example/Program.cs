/*
 * Runs the example as a console loop: each input line is one command that stands in for a player's
 * action (a button click, a dropdown or slider change, a collision, an ad closing) or for passing
 * frames. The commands reach the scene that Scenes builds, through its clicks table and
 * GameObject.Find. Run applies any scene load a command asked for as soon as that command ends,
 * whether or not it failed. Errors are printed instead of ending the loop, and the state command
 * prints the active objects and the saved PlayerPrefs.
 */
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: loads the menu, then runs the commands read, one a line, until the input ends or the game quits.
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // With the invariant culture, numbers print with a dot on any machine, so the state output
        // and Vector3 text such as "(0, 1, 20.4)" look the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Start();
        // Quit only raises Application.quitting, and this handler sets the flag. The loop checks
        // the flag before each read, so no line is read after the command that quits. A null from
        // ReadLine means the input has ended.
        Application.quitting += () => quit = true;
        Console.WriteLine("Menu loaded; commands are listed in README.md.");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Runs one command; a scene load that it asks for takes effect when it is over.
    public static void Run(string line)
    {
        // Splitting into at most two parts keeps the argument whole, spaces included: "hit
        // Obstacle (1)" gives "hit" and "Obstacle (1)". An empty line gives an empty command,
        // which falls to the unknown case.
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "frames": Engine.Frames(int.Parse(arg)); break;
                // Only buttons of the loaded scene are in clicks. Any other name throws
                // KeyNotFoundException, which the catch below prints.
                case "click": Scenes.clicks[arg](); break;
                case "select":
                    var choice = arg.Split(' ');
                    // "select difficulty 2" sets the Difficulty dropdown to 2. Any first word
                    // other than "difficulty" selects the Control dropdown.
                    Get<TMP_Dropdown>(choice[0] == "difficulty" ? "Difficulty" : "Control").value = int.Parse(choice[1]);
                    break;
                case "slide": Get<Slider>("Volume").value = float.Parse(arg, CultureInfo.InvariantCulture); break;
                // This stands in for physics: the Player gets OnCollisionEnter with a Collision
                // that holds the collider of the named object.
                case "hit": Get<Transform>("Player").gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Get<Collider>(arg) }); break;
                case "enter": Get<Transform>(arg).gameObject.SendMessage("OnTriggerEnter"); break;
                // The when guard sends "ad" with no video on screen to the next case. Only the
                // argument "watched" counts as watched to the end; any other word closes the video
                // unrewarded.
                case "ad" when RewardBasedVideoAd.Instance.onScreen: RewardBasedVideoAd.Instance.Close(arg == "watched"); break;
                case "ad": Console.WriteLine("no rewarded video on screen"); break;
                // Any argument other than "off" makes the network reachable again.
                case "network": Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "state": State(); break;
                default: Console.WriteLine($"unknown command: '{line}'"); break;
            }
        }
        catch (Exception e)
        {
            // Exceptions thrown inside component methods arrive here with their own type, because
            // Engine.Call rethrows the inner exception.
            Console.WriteLine($"'{line}' failed: {e.GetType().Name}: {e.Message}");
        }
        // This runs after a failure too, so a load asked for before the exception still takes
        // place.
        SceneManager.Apply();
    }

    /// <summary>
    /// The lookup throws ArgumentException when the object is missing or inactive, or has no such
    /// component. The command then fails with a readable message instead of a
    /// NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name) is GameObject o && o.GetComponent<T>() is T c ? c
        : throw new ArgumentException($"no active {name} with a {typeof(T).Name}");

    static void State()
    {
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}");
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.Keys.Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
        // The ad line appears only while an addMobManager is active, which is in the Game scene.
        if (UnityEngine.Object.FindObjectOfType<addMobManager>() is addMobManager ads)
            Console.WriteLine($"rewarded video ready: {ads.rewardVideoIsLoaded()}");
        foreach (var o in Engine.objects.Where(o => o.active))
        {
            // The text comes from a UI Text or else a TMP_Text. The value comes from a Slider or
            // else a dropdown. Each part is printed only when it was found.
            var text = o.GetComponent<Text>()?.text ?? o.GetComponent<TMP_Text>()?.text;
            var value = o.GetComponent<Slider>()?.value ?? o.GetComponent<TMP_Dropdown>()?.value;
            var audio = o.GetComponent<AudioSource>();
            Console.WriteLine($"  {o.name} {o.transform.position}"
                + (text != null ? $" text \"{text}\"" : "") + (value != null ? $" value {value}" : "")
                + (audio != null ? $" volume {audio.volume}" + (audio.isPlaying ? " playing" : "") : ""));
        }
    }
}
