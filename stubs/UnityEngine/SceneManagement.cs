// Stand-in for the Unity engine: scene loads. The host builds each scene when sceneLoaded fires.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static string sceneToLoad;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        internal static void EndOfFrame()
        {
            if (sceneToLoad == null) return;
            foreach (GameObject root in PlayerLoop.objects.Where(g => g.transform.parent == null).ToArray())
            {
                PlayerLoop.DestroyNow(root);
            }
            activeScene = new Scene { name = sceneToLoad };
            sceneToLoad = null;
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }
    }
}
