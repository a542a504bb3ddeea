// Stand-in for Unity's scene loading; Engine holds the scenes and the frame loop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene registered under this name replaces the running one once the current frame is over.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
