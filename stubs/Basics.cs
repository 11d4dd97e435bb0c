// Stand-in of the Unity engine API (UnityEngine), written from this game's calls: values, assets,
// audio, camera, input, PlayerPrefs and logging. Sound, animation and scene loads print what
// they play or load; missing art is a blank Sprite named after its path.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public void PlayOneShot(AudioClip clip) { EngineLoop.Print("[sound] " + (clip == null ? "none" : clip.name)); }
        public void Play() { EngineLoop.Print("[music] " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : "")); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour { }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            EngineLoop.Print("[animation] " + animation + " on " + name);
            return true;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Takes the first active and enabled camera, whatever its tag; Unity's Camera.main
                // takes the first enabled camera tagged MainCamera.
                foreach (var b in EngineLoop.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled) return c;
                return null;
            }
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
        /// <summary>
        /// Returns an empty ray whatever the position, whereas Unity's ray runs from the camera
        /// through that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum KeyCode { Mouse0 }

    // The host moves the pointer (pixels) and presses; a press reads as a key-down for one frame.
    public static class Input
    {
        static bool pressed;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 && pressed; }
        public static void Press() { pressed = true; }
        internal static void EndFrame() { pressed = false; }
        internal static void Reset() { pressed = false; mousePosition = new Vector3(); }
    }

    public struct Ray { }

    // No physics bodies exist here: a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance) { return false; }
    }

    public class Collider : Component { }

    public static class Application
    {
        public static void LoadLevel(string name) { EngineLoop.Print("[load scene] " + name); }
    }

    // An in-memory store with Unity's defaults (0 and "").
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Print("[log] " + message); }
        public static void LogError(object message) { EngineLoop.Print("[log error] " + message); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Never gives null in this stub, unlike Unity, which gives null for a path with no
            // asset.
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return asset;
        }
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed makes every run draw the same numbers, whereas Unity's seed differs from
        /// run to run.
        /// </summary>
        static System.Random random = new System.Random(1);
        public static int Range(int min, int max) { return random.Next(min, max); }
        internal static void Reset() { random = new System.Random(1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.Print("[load scene] " + sceneName); }
    }
}
