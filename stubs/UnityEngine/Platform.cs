// Stand-in for the Unity engine: platform, screen, quality, JSON and input. The host sets the platform,
// the data folder, the pointer, the button and the touches.
using System;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static string persistentDataPath;
        public static int targetFrameRate;
        public static event Action quitting;

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            persistentDataPath = Environment.CurrentDirectory;
            targetFrameRate = -1;
            quitting = null;
        }

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum ShadowQuality
    {
        Disable,
        HardOnly,
        All
    }

    public enum ShadowResolution
    {
        Low,
        Medium,
        High,
        VeryHigh
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows = ShadowQuality.All;
        public static ShadowResolution shadowResolution = ShadowResolution.Medium;
        public static int antiAliasing;
    }

    /// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Set by the host while the left button is held.</summary>
        public static bool mouseHeld;
        static bool mouseReleased;
        /// <summary>Set by the host; a touch that Began is Stationary the next frame, and an Ended one goes.</summary>
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseReleased;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>Lets go of the left button: GetMouseButtonUp(0) is true for the next frame.</summary>
        public static void ReleaseMouse()
        {
            mouseReleased = mouseHeld;
            mouseHeld = false;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            mouseHeld = false;
            mouseReleased = false;
            touches = new Touch[0];
        }

        internal static void EndFrame()
        {
            mouseReleased = false;
            touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { fingerId = t.fingerId, phase = t.phase == TouchPhase.Began ? TouchPhase.Stationary : t.phase })
                .ToArray();
        }
    }
}
