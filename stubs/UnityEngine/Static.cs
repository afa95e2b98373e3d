// The Unity engine's stand-in (see ../shared/unity-standin.md): time, keys, the application, the
// log, editor gizmos and scene loading.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<string> up = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Ends the run: the host stops after this frame.</summary>
        public static void Quit()
        {
            Engine.quit = true;
            Engine.Event("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Event("log " + message);
        }
    }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of this frame the scene is emptied and the host's scene of that name, if any, is built.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            Engine.Event("load scene " + sceneName);
        }
    }
}
