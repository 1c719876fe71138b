using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins keep static state: one test at a time, each from a clean engine with the menu loaded.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest() => Scenes.Start();

    protected static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);

    protected static string Output(params string[] lines)
    {
        var (output, console) = (new StringWriter(), Console.Out);
        Console.SetOut(output);
        Run(lines);
        Console.SetOut(console);
        return output.ToString();
    }

    protected static void ReloadMenu()
    {
        SceneManager.LoadScene(0);
        SceneManager.Apply();
        Run("frames 1");
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
