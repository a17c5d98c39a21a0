// Stand-in for the Unity engine's value types and static services (the engine itself is not here):
// maths, time, screen, input, preferences (in memory), logging (to the console), JSON and the
// screenshot call (a blank placeholder image).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1.0f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        /// <summary>
        /// Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which does
        /// not throw.
        /// </summary>
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
        }

        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            t = -2.0f * t * t * t + 3.0f * t * t;
            return to * t + from * (1.0f - t);
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(0.000001f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8.0f);
        }
    }

    public static class Random
    {
        static System.Random ms_Random = new System.Random();

        // Both ends included.
        public static float Range(float min, float max) { return min + (float)ms_Random.NextDouble() * (max - min); }

        // The maximum is excluded; an empty range gives min.
        public static int Range(int min, int max) { return max > min ? ms_Random.Next(min, max) : min; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            // Only the name UI resolves here, to 5 as Unity's built-in UI layer does; every other
            // name gives -1, while Unity resolves every layer defined in the project.
            return layerName == "UI" ? 5 : -1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        // Set by the host (or a test) to run as on another device.
        public static RuntimePlatform platform { get; set; }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-persistent-data")).FullName; }
        }

        public static void OpenURL(string url)
        {
            // Only prints here, unlike Unity, which opens the URL on the device.
            Console.WriteLine("[Application] OpenURL " + url);
        }
    }

    public enum TouchPhase
    {
        Began,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape,
    }

    // A touch and the back key are set by the host for one frame.
    public static class Input
    {
        public static bool multiTouchEnabled;
        internal static Touch? ms_Touch;
        internal static bool ms_Back;

        public static int touchCount { get { return ms_Touch.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored and the one touch is returned, unlike Unity, which returns the
        /// touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) { return ms_Touch.Value; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && ms_Back; }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> ms_Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return ms_Values.TryGetValue(key, out v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { ms_Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return ms_Values.TryGetValue(key, out v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { ms_Values[key] = value; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class ScreenCapture
    {
        // A 1x1 blank PNG stands in for the captured screen.
        static readonly byte[] ms_BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, ms_BlankPng);
            Console.WriteLine("[ScreenCapture] " + path);
        }
    }
}
