// Stand-in for Unity's engine, not Unity: UnityEngine.SceneManagement, with only the members that src/ and
// the example call. The host registers each scene's builder in place of Unity's build settings.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene, pendingScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// The old scene's objects are destroyed, but for DontDestroyOnLoad ones; the builder makes the
        /// scene again, then Awake on its active objects and sceneLoaded.
        /// </summary>
        internal static void LoadPending()
        {
            if (pendingScene == null)
                return;
            activeScene = pendingScene;
            pendingScene = null;
            Engine.Unload();
            builders[activeScene]();
            foreach (GameObject go in Engine.objects.ToArray())
                Engine.Awake(go);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
