// Stand-in for Unity's Time, Screen and Application (not available here): only the members the game calls.
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum RuntimePlatform
    {
        Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Folder("persistent");
        public static string streamingAssetsPath => Folder("StreamingAssets");

        /// <summary>
        /// Both folders sit under the system temp directory here, not in Unity's per-platform
        /// locations.
        /// </summary>
        static string Folder(string name) =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UnityStandIn", name)).FullName;
    }
}
