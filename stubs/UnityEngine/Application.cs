// Stand-in for UnityEngine.Application (Unity engine), as on an Android device. The data folder
// (persistentDataPath) comes from the GAME_DATA_DIR environment variable; OpenURL opens nothing
// and only logs the address.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "savedata");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string identifier { get { return "com.towtruck.offroad"; } }
        public static string productName { get { return "Offroad Tow Truck"; } }
        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }
}
