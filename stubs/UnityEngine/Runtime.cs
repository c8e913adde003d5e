// Stand-in for the Unity engine (UnityEngine): time, input, screen, application paths, saved prefs,
// the console, resources, local WWW reads, yield instructions and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // A fixed step times the time scale.
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    // Set by the host for each frame; touch 0 is the pointer.
    public static class Input
    {
        internal static bool _down, _up, _held;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported here, whereas Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        /// <summary>
        /// Any index gives the pointer's position, whereas Unity throws for an index at or beyond
        /// Input.touchCount.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { position = mousePosition }; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 1136;
    }

    public static class Application
    {
        static string folder(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string streamingAssetsPath { get { return folder("StreamingAssets"); } }
        public static string temporaryCachePath { get { return folder("Cache"); } }
        public static string persistentDataPath { get { return folder("PersistentData"); } }

        // No renderer: the file is a blank 1 x 1 image.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }
    }

    // Kept in a file under persistentDataPath, so values outlast a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return _values;
            }
        }

        internal static void reload() { _values = null; }

        static void set(string key, string value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        static string get(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = get(key);
            // A value saved with SetString that is not a number makes int.Parse throw here,
            // whereas Unity's GetInt returns the default for a key that holds another type.
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = get(key);
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        /// <summary>
        /// Newlines become spaces so that each entry stays on one line of the file; Unity stores
        /// the string as given.
        /// </summary>
        public static void SetString(string key, string value) { set(key, value.Replace("\n", " ")); }

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(file);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    // Loads from a Resources folder beside the program; text files come back as TextAsset.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            // Every matching file, whatever its extension, comes back as a TextAsset holding its
            // text, whereas Unity returns the asset's own type, such as a Texture2D for an image.
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    // Local files only.
    public class WWW
    {
        public WWW(string url)
        {
            // A local file is read only through a file:// address; anything else fails with no bytes.
            if (url.StartsWith("file://") && File.Exists(url.Substring(7))) bytes = File.ReadAllBytes(url.Substring(7));
        }

        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get { return true; } }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Func<bool> finished;
        internal Coroutine(Func<bool> finished) { this.finished = finished; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // The host registers a builder for each scene name (EngineHost.RegisterScene).
    public static class SceneManager
    {
        static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            _pending.Add(op);
            return op;
        }

        internal static void activatePending()
        {
            foreach (AsyncOperation op in _pending.Where(o => o.allowSceneActivation).ToList())
            {
                _pending.Remove(op);
                EngineHost.LoadScene(op.sceneName);
                op.isDone = true;
            }
        }

        internal static void raiseLoaded(string name)
        {
            if (sceneLoaded != null) sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
        }

        internal static void reset()
        {
            _pending.Clear();
            sceneLoaded = null;
        }
    }
}
