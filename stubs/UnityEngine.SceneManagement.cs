// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Only this scene is part of
// these sources, so loading another one records its name for the host to read.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneToLoad;

        public static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }
    }
}
