// Stand-in for the Unity engine, not Unity itself: time, input, saved preferences, resources,
// logging, audio and animation state, written from the game scripts' own calls. Nothing is drawn
// or heard; each type keeps the state that the scripts set, for the host to show.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2 { public float x, y; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { public static readonly Quaternion identity = new Quaternion(); }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Collider2D : Behaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        // A frame advances 1/60 s times timeScale; time is that scaled clock.
        public static float timeScale = 1f;
        public static float time { get { return (float)Player.time; } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum KeyCode { None, Escape }

    // A press is seen during the one frame after the host makes it.
    public static class Input
    {
        static bool mouse;
        static KeyCode key;
        public static void PressMouse() { mouse = true; }
        public static void PressKey(KeyCode k) { key = k; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
        public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
        internal static void Clear() { mouse = false; key = KeyCode.None; }
    }

    // Kept in a plain text file, "key=value" a line, whose path is the PLAYERPREFS environment
    // variable (PlayerPrefs.txt in the working folder when unset).
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }
        public static IReadOnlyDictionary<string, int> All { get { return values; } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2) values[pair[0]] = int.Parse(pair[1]);
            }
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    // A sprite is there when the program ships Resources/<name>.png beside it.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Report("[log] " + message); }
        public static void LogError(object message) { Player.Report("[error] " + message); }
    }

    public static class Application
    {
        // Printed, never opened.
        public static void OpenURL(string url) { Player.Report("[url] " + url); }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetTrigger(string name) { values[name] = true; }
        public bool GetBool(string name) { return values.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Player.Report("[sound] " + clip?.name + " on " + gameObject.name + " at volume " + volume * volumeScale);
        }
    }
}
