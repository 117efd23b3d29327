// Stand-in for the Unity engine's value types and services: vectors, colours, time, input, screen,
// scene loading, PlayerPrefs, Resources, logging, sound and device calls. There is no sound device,
// browser or vibrator here: those calls print what they would do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return UnityHost.touches.Count; } }
        public static Touch GetTouch(int index) { return UnityHost.touches[index]; }
        public static string compositionString { get { return UnityHost.composition; } }
        public static string inputString { get { return UnityHost.inputString; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && UnityHost.mouseDown; }
    }

    public static class Screen
    {
        public static int width { get { return UnityHost.screenWidth; } }
        public static int height { get { return UnityHost.screenHeight; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return UnityHost.dataPath; } }
        public static int loadedLevel { get { return UnityHost.levelIndex; } }
        public static string loadedLevelName { get { return UnityHost.levelName; } }

        /// <summary>Loads at the end of the frame; objects not kept by DontDestroyOnLoad are destroyed.</summary>
        public static void LoadLevel(int index) { UnityHost.pendingLevel = index; }
        public static void LoadLevel(string name)
        {
            int index = UnityHost.SceneIndex(name);
            if (index < 0) Debug.LogError("Scene '" + name + "' is not in the build");
            else LoadLevel(index);
        }

        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    /// <summary>Ints kept in a file under persistentDataPath, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.LastIndexOf('\t');
                            values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
                        }
                }
                return values;
            }
        }

        static void Write() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; Write(); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
    }

    public static class Resources
    {
        /// <summary>One Sprite per image in that folder of the game's Resources, named by its file name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir) || typeof(T) != typeof(Sprite)) return new T[0];
            return Directory.GetFiles(dir, "*.png").OrderBy(f => f)
                .Select(f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Camera : Behaviour { }

    /// <summary>No sound device: playing a clip prints its name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + (clip == null ? "(none)" : clip.name)); }
        public void Play() { PlayOneShot(clip); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public class WWW
    {
        public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
    }

    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

// Namespaces that the game's files import without using any of their members.
namespace UnityEngine.SceneManagement { internal class SceneManager { } }
namespace UnityEngine.EventSystems { internal class EventSystem { } }
namespace UnityEngine.SocialPlatforms { internal class Social { } }
