// Stands in for the Unity engine (UnityEngine.dll): Application, PlayerPrefs, Time, Debug, Screen, Input, GUI,
// Resources, textures, camera, colliders, audio, animator, webcam, scene manager and the small enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // Raised for every Debug.Log*/logged exception, on the thread that logs.
        public static event LogCallback logMessageReceivedThreaded;

        internal static void log(string condition, string stackTrace, LogType type)
        {
            Console.Error.WriteLine(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        static string folder;
        static string persistent, data, cache;

        /// <summary>
        /// Always WindowsPlayer, whatever system it runs on, while Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always local-network reachability, even with no connection; Unity reports the device's
        /// current connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // The folders of the PC player under the data folder the player gives (Host.SetDataFolder).
        public static string persistentDataPath { get { ensure(); return persistent; } }
        public static string dataPath { get { ensure(); return data; } }
        public static string streamingAssetsPath { get { ensure(); return data + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { ensure(); return cache; } }

        /// <summary>
        /// Only sets Host.quitRequested for the host to act on; in a built player Unity closes the
        /// application.
        /// </summary>
        public static void Quit()
        {
            Host.quitRequested = true;
        }

        static void ensure()
        {
            if (folder == null)
                setFolder(Path.Combine(Path.GetTempPath(), "unity-host"));
        }

        internal static void setFolder(string dir)
        {
            folder = Path.GetFullPath(dir).Replace('\\', '/').TrimEnd('/');
            persistent = folder + "/persistent";
            data = folder + "/book/book_Data";
            cache = folder + "/cache";
            Directory.CreateDirectory(persistent);
            Directory.CreateDirectory(data + "/StreamingAssets");
            Directory.CreateDirectory(cache);
        }
    }

    // Kept in persistentDataPath/PlayerPrefs.json, written at every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs;
        static readonly object gate = new object();

        static string file { get { return Application.persistentDataPath + "/PlayerPrefs.json"; } }

        internal static void load()
        {
            lock (gate)
            {
                prefs = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                    : new Dictionary<string, string[]>();
            }
        }

        static Dictionary<string, string[]> all
        {
            get
            {
                if (prefs == null)
                    load();
                return prefs;
            }
        }

        static void set(string key, string type, string value)
        {
            lock (gate)
            {
                all[key] = new[] { type, value };
                Save();
            }
        }

        static string get(string key, string type)
        {
            lock (gate)
                return all.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;
        }

        public static bool HasKey(string key)
        {
            lock (gate)
                return all.ContainsKey(key);
        }

        public static void SetString(string key, string value) { set(key, "s", value); }
        public static void SetInt(string key, int value) { set(key, "i", value.ToString()); }
        public static void SetFloat(string key, float value) { set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return get(key, "s") ?? defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = get(key, "i"); return v != null ? int.Parse(v) : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = get(key, "f"); return v != null ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                all.Remove(key);
                Save();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                all.Clear();
                Save();
            }
        }

        public static void Save()
        {
            lock (gate)
                File.WriteAllText(file, JsonSerializer.Serialize(all));
        }
    }

    public static class Time
    {
        /// <summary>
        /// Reads the same host clock as realtimeSinceStartup, so nothing scales or pauses it,
        /// unlike Unity, where Time.time is the scaled game time at the start of the frame.
        /// </summary>
        public static float time { get { return (float)Host.now; } }
        // The host's clock: simulated by Tick in tests, real time in the player.
        public static float realtimeSinceStartup { get { return (float)Host.now; } }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // Writes to the standard error stream (the player's screen goes to standard output); any thread may log.
    public static class Debug
    {
        public static void Log(object message) { Application.log(message + "", Environment.StackTrace, LogType.Log); }
        public static void LogWarning(object message) { Application.log(message + "", Environment.StackTrace, LogType.Warning); }
        public static void LogError(object message) { Application.log(message + "", Environment.StackTrace, LogType.Error); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280x720 screen; Unity gives the current window or display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// No touch input: always zero here.
        /// </summary>
        public static int touchCount { get { return 0; } }

        public static bool anyKey
        {
            get { lock (Host.sync) return Host.keysDown.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (Host.sync)
                return Host.keysDown.Contains(key);
        }

        /// <summary>
        /// Same as GetKeyDown, so a key counts only during the Tick after Host.PressKey; in Unity
        /// GetKey stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return GetKeyDown(key);
        }
    }

    public static class QualitySettings
    {
        static int level;

        /// <summary>
        /// Only stores the index; no settings change as they do in Unity.
        /// </summary>
        public static void SetQualityLevel(int index) { level = index; }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // What GUI.Label/GUI.Box draw goes to Host.guiText (shown when the player prints the screen).
    public static class GUI
    {
        public static int depth { get; set; }

        public static void Label(Rect position, string text) { Host.guiText.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Host.guiText.Add(text); }
        public static void Box(Rect position, string text) { Host.guiText.Add(text); }
        public static void Box(Rect position, string text, GUIStyle style) { Host.guiText.Add(text); }
    }

    // Missing art: Resources give blank placeholder assets named as asked.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Asks for a GameObject where Unity asks for any Object, and any path gives a placeholder,
        /// cached by path and type, where Unity returns null for a path with no asset.
        /// </summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            lock (loaded)
            {
                string key = path + "|" + systemTypeInstance;
                if (!loaded.TryGetValue(key, out Object o))
                    loaded[key] = o = placeholder(Path.GetFileName(path), systemTypeInstance);
                return o;
            }
        }

        /// <summary>
        /// Already done when returned, where Unity finishes the request over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest r = new ResourceRequest();
            r.asset = Load(path);
            r.finish();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.finish();
            return op;
        }

        internal static void clear()
        {
            lock (loaded)
                loaded.Clear();
        }

        // A blank asset: a GameObject (carrying the component when a component type is asked) or an empty
        // texture, clip or other asset object.
        internal static Object placeholder(string name, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true, null);
                if (type != null && typeof(Component).IsAssignableFrom(type))
                    return go.GetComponent(type);
                return go;
            }
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
        internal int w, h;

        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(0, 0) { }

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Reads width and height from a PNG or JPEG header; like Unity, a bad image gives an 8x8 texture and false.
        public bool LoadImage(byte[] data)
        {
            if (imageSize(data, out int iw, out int ih))
            {
                w = iw;
                h = ih;
                return true;
            }
            w = h = 8;
            return false;
        }

        static bool imageSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d == null)
                return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                        return false;
                    byte marker = d[i + 1];
                    if (marker == 0xFF)
                    {
                        i++;
                        continue;
                    }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    // SOF0..SOF15 except DHT (C4), JPG (C8) and DAC (CC)
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        // No camera unless the player says there is one (Host.hasCamera).
        public static WebCamDevice[] devices
        {
            get { return Host.hasCamera ? new[] { new WebCamDevice { name = "Camera", isFrontFacing = true } } : new WebCamDevice[0]; }
        }
    }

    // An orthographic camera looking along +z from its position; orthographicSize is half the screen height in world units.
    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 1f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float k = Screen.height / 2f / orthographicSize;
            return new Vector3((position.x - p.x) * k + Screen.width / 2f, (position.y - p.y) * k + Screen.height / 2f, position.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float k = Screen.height / 2f / orthographicSize;
            return new Vector3((position.x - Screen.width / 2f) / k + p.x, (position.y - Screen.height / 2f) / k + p.y, position.z + p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        /// <summary>
        /// Grows the array to fit any index, while Unity rejects an index at or past positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length)
                Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    // Plays nothing audible; keeps what is played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that is not looped; Unity clears it
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    // No animator controller is loaded: the current state is the last one played or triggered.
    public class Animator : Behaviour
    {
        string state = "";

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { state = name; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Loading a scene runs the player's builder for it (Host.scenes) after destroying the old scene's objects.
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
        public static void LoadScene(string sceneName) { Host.loadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.loadSceneAsync(sceneName); }
    }
}
