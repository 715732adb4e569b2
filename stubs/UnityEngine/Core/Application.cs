// Stand-in for UnityEngine: Application (playing state, data path, frame rate, OpenURL).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        public static bool isPlaying => true;

        /// <summary>UNITY_PERSISTENT_DATA_PATH if set, else a folder under the temp directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    dataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "UnityPersistentData") : env;
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>No browser here: the URL is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void Reset()
        {
            dataPath = null;
            targetFrameRate = -1;
        }
    }
}
