// Stands in for the Unity engine: UnityEngine.Application. systemLanguage and dataPath (the folder
// holding Resources/) are settings the start sets; the platform is Android. OpenURL and Quit are
// logged; Quit also sets Engine.QuitRequested.
using System;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPathCore = Environment.CurrentDirectory;

        public static SystemLanguage systemLanguage { get; set; }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string dataPath
        {
            get { return dataPathCore; }
            set { dataPathCore = value; }
        }

        public static bool runInBackground { get; set; }

        public static void OpenURL(string url)
        {
            Engine.Write("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.Write("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }
}
