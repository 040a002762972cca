// Stands in for Unity's engine part SceneManagement (SceneManager, Scene, LoadSceneMode): scene switches at the end of a frame, then sceneLoaded.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;
        readonly int m_BuildIndex;

        internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }

        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_BuildIndex; } }
        public bool isLoaded { get { return m_Name != null; } }
        public bool IsValid() { return m_Name != null; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        // The build settings' scenes, by build index.
        static readonly string[] sceneNames = { "Loader", "Menu", "Game", "WorldMap", "Editor" };

        static int activeIndex;
        static int pendingIndex = -1;
        static AsyncOperation pendingOperation;

        // Raised once a scene switch has ended the old scene's objects; host builds the new scene here.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Always 1 in this stub, since only one scene is ever kept; Unity counts every loaded
        /// scene.
        /// </summary>
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return sceneNames.Length; } }

        public static Scene GetActiveScene() { return new Scene(sceneNames[activeIndex], activeIndex); }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            // Gives a valid, loaded scene for any index in the list in this stub; Unity gives an
            // invalid one unless that scene is loaded.
            return buildIndex >= 0 && buildIndex < sceneNames.Length ? new Scene(sceneNames[buildIndex], buildIndex) : new Scene();
        }

        public static void LoadScene(int sceneBuildIndex) { Request(sceneBuildIndex, null); }
        public static void LoadScene(string sceneName) { Request(Array.IndexOf(sceneNames, sceneName), sceneName); }
        /// <summary>
        /// The mode is ignored, so an additive load ends the old scene like a single one; Unity
        /// keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Request(sceneBuildIndex, null) ? pendingOperation = new AsyncOperation() : null; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Request(Array.IndexOf(sceneNames, sceneName), sceneName) ? pendingOperation = new AsyncOperation() : null; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }

        static bool Request(int index, string name)
        {
            if (index < 0 || index >= sceneNames.Length)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            pendingIndex = index;
            pendingOperation = null;
            return true;
        }

        // At the end of a frame: an asked-for scene is loaded (an async one waits at 0.9 until activation is allowed), then switched to.
        internal static void EndOfFrame()
        {
            if (pendingIndex < 0) return;
            AsyncOperation operation = pendingOperation;
            if (operation != null && !operation.allowSceneActivation)
            {
                operation.progress = 0.9f;
                return;
            }
            int index = pendingIndex;
            pendingIndex = -1;
            pendingOperation = null;
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if ((object)go.transform.parent == null && !go.dontDestroyOnLoad && !go.isPrefab) PlayerLoop.DestroyNow(go);
            activeIndex = index;
            Time.levelLoadClock = Time.scaledClock;
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
            if (operation != null) operation.Complete();
        }

        internal static void Reset()
        {
            activeIndex = 0;
            pendingIndex = -1;
            pendingOperation = null;
            sceneLoaded = null;
        }
    }
}
