// Stand-in for the Unity engine: time, input, the application, logging, PlayerPrefs (a real store
// in a file under persistentDataPath), audio and the Android bridge. What leaves the game (a log
// line, a URL, an intent, a sound) is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Equal to deltaTime here, whereas Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, whereas Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>Scaled seconds since the start; invokes and WaitForSeconds count in it.</summary>
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.HeldKeys.Contains(key); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>UNITY_PERSISTENT_DATA_PATH points it elsewhere (tests use a fresh folder).</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TrapPlatformer");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Engine.Print("[url] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("[log] " + message); }
        /// <summary>
        /// Only prints a line, whereas in the Unity editor Debug.Break pauses play mode.
        /// </summary>
        public static void Break() { Engine.Print("[log] Debug.Break"); }
        /// <summary>
        /// Empty body: Unity draws the ray in the Scene view, and this stub draws nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    /// <summary>Keys and values kept in playerprefs.txt, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedFrom;

        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Forget() { loadedFrom = null; }

        static Dictionary<string, string> Values()
        {
            string file = File;
            if (loadedFrom != file)
            {
                loadedFrom = file;
                values.Clear();
                if (System.IO.File.Exists(file))
                    foreach (string line in System.IO.File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
            }
            return values;
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var pair in values)
                sb.Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(pair.Value)).Append('\n');
            System.IO.File.WriteAllText(File, sb.ToString());
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            Write();
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values().Clear();
            Write();
        }

        public static void Save() { Write(); }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// A plain field that only Play and Stop change, whereas Unity's isPlaying is read-only and
        /// turns false when a non-looping clip finishes.
        /// </summary>
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Print("[sound] " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : ""));
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { Engine.Print("[sound] " + (oneShot == null ? "none" : oneShot.name)); }
    }

    /// <summary>A Java object on the Android side: set* and putExtra calls are kept, and
    /// startActivity prints the intent it is given.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object value;
        readonly List<string> parts = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            value = args.Length > 0 ? args[0] : null;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
                Engine.Print("[intent] " + args[0]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName.StartsWith("set"))
                parts.Add(methodName.Substring(3) + "=" + args[0]);
            else if (methodName == "putExtra")
                parts.Add(args[0] + "=" + args[1]);
            return (T)(object)this;
        }

        public T GetStatic<T>(string fieldName)
        {
            // Returns the field's name rather than its value, which Unity reads from the Java
            // class.
            if (typeof(T) == typeof(string))
                return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (methodName == "createChooser")
                return (T)args[0];
            return (T)(object)new AndroidJavaObject(className, args);
        }

        public override string ToString()
        {
            return value != null ? value.ToString() : className + " " + string.Join(" ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
