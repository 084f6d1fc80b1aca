// Stand-in for UnityEngine.SceneManagement: scenes are not written, so a load only clears the old
// objects and raises sceneLoaded, where the host builds the scene's objects.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static readonly List<(Scene scene, LoadSceneMode mode)> loads = new List<(Scene, LoadSceneMode)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>Takes effect on the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            loads.Add((new Scene { name = sceneName }, mode));
        }

        internal static void LoadDue()
        {
            var due = loads.ToArray();
            loads.Clear();
            foreach (var (scene, mode) in due)
            {
                if (mode == LoadSceneMode.Single)
                {
                    PlayerLoop.UnloadScenes();
                    activeScene = scene;
                }
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        internal static void Reset()
        {
            activeScene = default;
            loads.Clear();
        }
    }
}
