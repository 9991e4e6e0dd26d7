// Stand-in for UnityEngine.SceneManagement.SceneManager: no scenes are written; loading one records its name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The name of the last scene loaded (null before any load).
        public static string activeSceneName { get; private set; }

        public static void LoadScene(string sceneName)
        {
            Activate(sceneName);
        }

        // Completes when allowSceneActivation is true (it is by default).
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_Scene = sceneName;
            return op;
        }

        internal static void Activate(string sceneName)
        {
            activeSceneName = sceneName;
            Debug.Log("[SceneManager] scene loaded: " + sceneName);
        }
    }
}
