// Stand-in for the Unity engine's UnityEngine.SceneManagement: not Unity's code, a plain
// replacement. Scenes are not files here: the host adds each scene in build order with a builder
// that makes its objects; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static (int index, string name, Action build)? pending;

        /// <summary>Every scene load, in order, as "index:name" (for the host to read).</summary>
        public static readonly List<string> loaded = new List<string>();

        /// <summary>The host's call: adds a scene to the build list with the builder of its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == buildIndex);
            scenes.Add((buildIndex, name, build));
        }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => Request(Find(s => s.name == sceneName, sceneName));
        public static void LoadScene(int sceneBuildIndex) => Request(Find(s => s.index == sceneBuildIndex, "#" + sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        static (int, string, Action) Find(Func<(int index, string name, Action build), bool> match, string what)
        {
            foreach (var s in scenes) if (match(s)) return s;
            throw new ArgumentException("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void Request((int, string, Action) scene) => pending = scene;

        internal static void LoadPending()
        {
            if (pending == null) return;
            var s = pending.Value;
            pending = null;
            Engine.UnloadScene();
            active = new Scene { name = s.name, buildIndex = s.index };
            loaded.Add(s.index + ":" + s.name);
            Engine.Build(s.build);
        }

        internal static void Reset()
        {
            scenes.Clear(); loaded.Clear(); pending = null;
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
