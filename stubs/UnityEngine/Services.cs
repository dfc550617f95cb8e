// Stand-in for the Unity engine's application services: Application, SceneManager and
// AsyncOperation, PlayerPrefs (a plain text file), JsonUtility, Resources, TextAsset, Sprite,
// Texture2D, WWW (a real GET), the Android bridge's package-manager calls, and the
// component types the scripts read (AudioSource, Animator, Rigidbody, colliders).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else Engine.RequestScene(index);
        }

        public static void LoadLevel(int index) => Engine.RequestScene(index);
        /// <summary>
        /// Only prints the URL, which the tests read, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Print("Application quit");
            Engine.QuitRequested = true;
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>The file the host names (GAME_PREFS); one key a line: key, type, value.</summary>
        public static string FilePath = "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        var v = string.Join("\t", p.Skip(2));
                        values[p[0]] = p[1] == "int" ? int.Parse(v) : p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue ?? "";

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p =>
            p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields adds public fields, but public properties are still written and read too,
        /// unlike Unity's JsonUtility, which handles only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Prefab(path);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
            {
                var file = Path.Combine(Engine.ResourcesPath, path + ".png");
                if (!File.Exists(file)) return null;
                var tex = Texture2D.FromPng(File.ReadAllBytes(file));
                var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = Path.GetFileName(path);
                return (T)(Object)sprite;
            }
            return Engine.Prefab(path) as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }

        /// <summary>A texture sized from a PNG's header (width and height at bytes 16 and 20).</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            if (data == null || data.Length < 24) return new Texture2D(8, 8);
            int Read(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
            return new Texture2D(Read(16), Read(20));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect, pivot and pixelsPerUnit are ignored, and the sprite keeps only the texture and
        /// its name, unlike Unity, which uses them to cut and place the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, name = texture?.name };
    }

    /// <summary>A real GET (http, https, file); waits while the download runs.</summary>
    public class WWW : CustomYieldInstruction
    {
        internal static int pending;
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] bytes;

        public string url { get; }
        public string error { get; private set; }
        public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = Texture2D.FromPng(bytes); t.name = Path.GetFileName(url); return t; } }
        public override bool keepWaiting => !task.IsCompleted;

        public WWW(string url)
        {
            this.url = url;
            System.Threading.Interlocked.Increment(ref pending);
            task = Fetch();
        }

        async Task Fetch()
        {
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath) : await client.GetByteArrayAsync(uri);
            }
            catch (Exception e) { error = e.Message; }
            finally { System.Threading.Interlocked.Decrement(ref pending); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    public class AudioSource : Behaviour { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class Rigidbody : Component
    {
        /// <summary>Moves the object; coming into a trigger's box sends OnTriggerEnter to its scripts.</summary>
        public void MovePosition(Vector3 position)
        {
            var before = transform.position;
            transform.position = position;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
                if (box.isTrigger && box.Contains(position) && !box.Contains(before))
                    foreach (var mb in gameObject.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnTriggerEnter", new object[] { box });
        }
    }

    public class Collider : Component { public bool isTrigger; }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Contains(Vector3 p)
        {
            var d = p - transform.position;
            // The box is axis-aligned and sized by size alone, ignoring the object's rotation and
            // scale, unlike Unity's BoxCollider.
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }
    }

    /// <summary>The Android bridge: only the package-manager calls, answered from InstalledPackages.</summary>
    public class AndroidJavaObject
    {
        /// <summary>The package names the host says are installed.</summary>
        public static string[] InstalledPackages = new string[0];
        readonly object value;

        internal AndroidJavaObject(object value) { this.value = value; }

        public T Call<T>(string method, params object[] args)
        {
            object result = method switch
            {
                "getPackageManager" => new AndroidJavaObject("packageManager"),
                "getInstalledPackages" => new AndroidJavaObject(InstalledPackages.ToList()),
                "size" => ((List<string>)value).Count,
                "get" => new AndroidJavaObject(((List<string>)value)[(int)args[0]]),
                _ => throw new NotSupportedException(method),
            };
            return (T)result;
        }

        public T Get<T>(string field) => field == "packageName" ? (T)value : throw new NotSupportedException(field);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        /// <summary>
        /// The field name is ignored, so any static field gives the current-activity object, unlike
        /// Unity, which reads the named field.
        /// </summary>
        public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject("currentActivity");
    }
}
