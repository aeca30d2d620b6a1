// Stand-in for the small engine services the scripts call: Time (a fixed 1/30 s frame of game time), Screen
// (750 x 1334), SystemInfo, Input (no keys down), Debug (to standard error), Application, assets (TextAsset, Sprite,
// AudioClip as blank placeholders), AudioSource, Camera, Canvas, CanvasGroup, Material and RectTransformUtility,
// which maps screen points to the camera-space canvas.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always 1/30 s; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 750 x 1334; Unity reports the real screen size.
        /// </summary>
        public static int width => 750;
        public static int height => 1334;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "stand-in-" + Environment.MachineName.ToLowerInvariant();
        public static string deviceModel => "Stand-in Player";
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// Always false; Unity reports the key's state.
        /// </summary>
        public static bool GetKey(KeyCode key) => false;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();

        static void Write(string prefix, object message)
        {
            if (unityLogger.logEnabled) Console.Error.WriteLine(prefix + (message ?? "Null"));
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogException(Exception e) => Write("[Exception] ", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>A blank placeholder: no art is shipped.</summary>
    public class Sprite : Object
    {
        public Rect rect => new Rect(0, 0, 0, 0);
    }

    /// <summary>A blank placeholder: no sound is shipped.</summary>
    public class AudioClip : Object
    {
        public float length => 0f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play() { }
        public void Pause() { }
    }

    public class Material : Object
    {
        public Material(Material source) { }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public static class RectTransformUtility
    {
        static Transform RootCanvas(Transform t)
        {
            Transform found = null;
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() != null) found = t;
            if (found == null) found = (Object.FindObjectOfType<Canvas>())?.transform;
            return found;
        }

        static Vector3 ScreenToWorld(Transform canvas, Vector2 screenPoint)
        {
            Vector2 size = ((RectTransform)canvas).sizeDelta;
            // Ignores any camera: the screen maps linearly onto the root canvas's sizeDelta, so
            // (375, 667) gives canvas-local (0, 0), its centre, while Unity projects through the
            // camera.
            return canvas.TransformPoint(new Vector3((screenPoint.x / Screen.width - 0.5f) * size.x, (screenPoint.y / Screen.height - 0.5f) * size.y, 0));
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Transform canvas = RootCanvas(rect);
            worldPoint = canvas == null ? Vector3.zero : ScreenToWorld(canvas, screenPoint);
            return canvas != null;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
            Vector3 local = rect.InverseTransformPoint(world);
            // Assumes a centred pivot; Unity's test follows the rect's actual pivot.
            return Math.Abs(local.x) <= rect.sizeDelta.x / 2 && Math.Abs(local.y) <= rect.sizeDelta.y / 2;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Transform canvas = RootCanvas(null);
            if (canvas == null) return Vector2.zero;
            Vector3 local = canvas.InverseTransformPoint(worldPoint);
            Vector2 size = ((RectTransform)canvas).sizeDelta;
            return new Vector2((local.x / size.x + 0.5f) * Screen.width, (local.y / size.y + 0.5f) * Screen.height);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string m_Name;

        public AndroidJavaObject(string className, params object[] args) { m_Name = className; }

        /// <summary>
        /// Only logs; unlike Unity on Android, no Java method runs.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Java] " + m_Name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Java] " + m_Name + "." + fieldName);
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(m_Name + "." + fieldName);
            return default;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
