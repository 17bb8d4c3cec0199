// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager. LoadScene drops the
// scene's objects and builds the named scene (registered with Engine.RegisterScene), at the end of
// the frame when called during one.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
