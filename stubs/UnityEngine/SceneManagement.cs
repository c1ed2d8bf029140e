// Stands in for the Unity engine's scene manager. There are no scene files: a load destroys what
// is not kept and raises sceneLoaded, where the host builds the new scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";
        static string pending;

        public static event Action<Scene> sceneLoaded;

        // The load happens at the start of the next frame, as in Unity.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            active = pending;
            pending = null;
            Engine.Unload();
            sceneLoaded?.Invoke(GetActiveScene());
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
            sceneLoaded = null;
        }
    }
}
