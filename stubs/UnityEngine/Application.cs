// Stands in for the Unity engine: Application (paths and platform from the host's settings in
// PlayerLoopStandIn), Time, Screen and Input (no keyboard: no key is ever pressed).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_logCallback;

        public static RuntimePlatform platform
        {
            get { return PlayerLoopStandIn.Platform; }
        }

        public static string persistentDataPath
        {
            get { return PlayerLoopStandIn.PersistentDataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return PlayerLoopStandIn.StreamingAssetsPath; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            // Only logs the URL; Unity opens it with the system's browser or handler.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only sets a flag for the host loop; Unity shuts the player down and ignores the call
            // in the Editor.
            PlayerLoopStandIn.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_logCallback = handler;
        }
    }

    public sealed class Time
    {
        private static float s_time;
        private static float s_deltaTime;
        private static int s_frameCount;
        internal static bool s_inFixedStep;

        internal static void BeginFrame(float delta)
        {
            s_frameCount++;
            s_deltaTime = delta;
            s_time += delta;
        }

        internal static void Reset()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_frameCount = 0;
            fixedDeltaTime = 0.02f;
        }

        public static float time
        {
            get { return s_time; }
        }

        public static float deltaTime
        {
            get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_deltaTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount
        {
            get { return s_frameCount; }
        }
    }

    public sealed class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size is seen at once and fullscreen is ignored; Unity applies a resolution
            // change only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Return = 13,
        Escape = 27
    }

    public sealed class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }
    }
}
