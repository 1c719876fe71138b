// Stand-in for Unity's scene manager: the build list, each scene built by the start, and loads that
// take effect when the frame or command that asked for them is over.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
    public int buildIndex;
}

public static class SceneManager
{
    // Set by the start: each scene's name and what builds its objects.
    public static (string name, Action build)[] buildList = { };
    static Scene active;
    static int pending = -1;

    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    public static void LoadScene(string sceneName) => pending = Array.FindIndex(buildList, s => s.name == sceneName);
    public static Scene GetActiveScene() => active;

    // Destroys every object of the scene, then builds the pending one, if any.
    internal static void Reset(int load = -1)
    {
        foreach (var o in Engine.objects.ToArray())
            Object.Destroy(o);
        active = load < 0 ? default : new Scene { name = buildList[load].name, buildIndex = load };
        pending = -1;
        if (load >= 0)
            buildList[load].build();
    }

    public static void Apply()
    {
        if (pending >= 0)
            Reset(pending);
    }
}
