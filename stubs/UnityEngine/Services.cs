// Stand-in for Unity's engine (UnityEngine): time, input, application, log, saved preferences,
// resources, web requests, and the plain asset and renderer types that the scripts hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        LeftArrow, RightArrow, UpArrow, Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application
    {
        // At the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void OpenURL(string url) { Engine.Event("url " + url); }
        public static void Quit() { Engine.Event("quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("log: " + message); }
        public static void LogWarning(object message) { Engine.Log("warning: " + message); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    // Kept in one file beside the program, so that they survive a restart.
    public static class PlayerPrefs
    {
        class Store
        {
            /// <summary>
            /// Each kind has its own table, so one key can hold an int, a float and a string at
            /// once; in Unity a key holds one value, and setting it replaces the old one.
            /// </summary>
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly string file = Path.Combine(AppContext.BaseDirectory, "player.prefs.json");
        static Store store;

        static Store S
        {
            get { return store ?? (store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : new Store()); }
        }

        /// <summary>
        /// Every Set and DeleteKey rewrites the whole file straight away, whereas Unity writes on
        /// quit or on a public PlayerPrefs.Save.
        /// </summary>
        static void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(S)); }

        public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return S.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { S.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { S.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { S.strings[key] = value; Save(); }

        public static void DeleteKey(string key)
        {
            S.ints.Remove(key);
            S.floats.Remove(key);
            S.strings.Remove(key);
            Save();
        }

        internal static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }

    public static class Resources
    {
        // The file Resources/<path>.txt beside the program, or null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored and every hit is a TextAsset, whereas Unity loads an
            // asset of the asked type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // Real HTTP. The host waits for the requests in flight once a frame, so a download is done by
    // the next frame.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<Task> pending = new List<Task>();
        readonly Task task;
        public readonly string url;
        public string text = "", error;
        public byte[] bytes = new byte[0];

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form == null ? null : new FormUrlEncodedContent(form.fields));
            pending.Add(task);
        }

        async Task Fetch(HttpContent form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await http.GetAsync(url).ConfigureAwait(false) : await http.PostAsync(url, form).ConfigureAwait(false);
                bytes = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                text = Encoding.UTF8.GetString(bytes);
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public Texture2D texture
        {
            get { return new Texture2D { name = Path.GetFileName(url.Split('?')[0]), bytes = bytes }; }
        }

        internal static void WaitAll()
        {
            Task.WaitAll(pending.ToArray(), 15000);
            pending.RemoveAll(t => t.IsCompleted);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal byte[] bytes;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader, whereas Unity's Shader.Find returns null for a name it
        /// doesn't know.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class AudioClip : Object
    {
    }

    // Playing is a host event: "music X" for a looping clip, "sound X" for one played once.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even for a clip that is not looped, whereas Unity's
            // turns false when the clip ends.
            isPlaying = true;
            Engine.Event((loop ? "music " : "sound ") + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot) { Engine.Event("sound " + oneShot.name); }
        public void Stop() { isPlaying = false; }
        public override string Show() { return isPlaying ? "playing " + clip.name : null; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public void Play() { playing = true; }
        public override string Show() { return playing ? "playing" : null; }
    }
}
