// Stand-in for UnityEngine.Application and RuntimePlatform: paths and platform, set by the host player (defaults under the current directory).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        static string s_DataPath;
        static string s_PersistentDataPath;
        static string s_StreamingAssetsPath;

        // The desktop player the game knows (BundleManager's WindowsPlayer paths); the host may set another.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        // Default: <current directory>/Data.
        public static string dataPath
        {
            get { return s_DataPath ?? Slashes(Path.Combine(Directory.GetCurrentDirectory(), "Data")); }
            set { s_DataPath = value == null ? null : Slashes(value); }
        }

        // Default: <current directory>/PersistentData. PlayerPrefs are kept here.
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath ?? Slashes(Path.Combine(Directory.GetCurrentDirectory(), "PersistentData")); }
            set { s_PersistentDataPath = value == null ? null : Slashes(value); }
        }

        // Default: <dataPath>/StreamingAssets, as in a Unity player.
        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? dataPath + "/StreamingAssets"; }
            set { s_StreamingAssetsPath = value == null ? null : Slashes(value); }
        }

        // The last URL the game asked to open (a headless player opens no browser).
        public static string lastOpenedURL { get; private set; }

        // True once the game has called Quit; the host player ends its frame loop then.
        public static bool isQuitting { get; private set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            isQuitting = true;
            Console.WriteLine("[Application] Quit");
        }

        static string Slashes(string p)
        {
            return p.Replace('\\', '/').TrimEnd('/');
        }
    }
}
