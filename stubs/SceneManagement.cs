// Stand-in for UnityEngine.SceneManagement: the build list of scenes, each built by the start, and
// loads that take effect when the frame or command that asked for them is over.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build list, as the start sets it: each scene's name and what builds its objects.
        public static (string name, Action build)[] buildList = new (string, Action)[0];
        static Scene active = new Scene { buildIndex = -1 };
        static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(buildList, s => s.name == sceneName);

        public static Scene GetActiveScene() => active;

        // Carries out a pending load: the old scene's objects are destroyed and the new one built.
        public static void Apply()
        {
            if (pending < 0)
                return;
            foreach (var o in Engine.objects.ToArray())
                Object.Destroy(o);
            active = new Scene { name = buildList[pending].name, buildIndex = pending };
            pending = -1;
            buildList[active.buildIndex].build();
        }

        internal static void Reset()
        {
            active = new Scene { buildIndex = -1 };
            pending = -1;
        }
    }
}
