// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves. It is not the
// engine: it holds only the members that the scripts in src/ call, and Host below plays a scene
// frame by frame as the Unity player would. The renderer is not rebuilt: the screen is blank, and
// GUI calls are recorded in Host.Drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>False once destroyed, as in Unity.</summary>
        public static implicit operator bool(Object obj) { return obj is object && !obj.destroyed; }

        /// <summary>
        /// Takes effect at once here and sends no OnDisable or OnDestroy; Unity delays destruction
        /// until after the current Update loop and sends both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            var go = obj as GameObject;
            if (go != null)
            {
                Host.Unregister(go);
                go.transform.parent = null;
            }
            else if (obj is Component c && !(obj is Transform))
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) Host.Unregister(b);
            }
        }

        /// <summary>Copies a GameObject with its children and components; references inside the
        /// copied tree point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<object, object>();
            Host.building++;
            var copy = Copy((GameObject)original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = f.GetValue(pair.Key);
                    f.SetValue(pair.Value, value != null && map.ContainsKey(value) ? map[value] : value);
                }
            Host.building--;
            Host.Refresh();
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var added = copy.AddComponent(c.GetType());
                map[c] = added;
                if (c is Behaviour b) ((Behaviour)added).enabled = b.enabled;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Refresh();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds what RequireComponent names, gives public string and array fields the
        /// serializer's defaults, then brings the component to life unless a scene is being built.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType))
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            components.Add(c);
            if (c is MonoBehaviour b) Host.behaviours.Add(b);
            Host.Refresh();
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; Host.Refresh(); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, Time.time + time); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Local position, rotation and scale stay as they are here; Unity's setter changes
            // them so that the world ones are kept.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                Host.Refresh();
            }
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }

    public class Camera : Behaviour { }
    public class MeshRenderer : Component { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.held.ContainsKey(key) && Time.time <= Host.held[key]; }
    }

    /// <summary>Kept in a file under persistentDataPath, so the values carry into the next launch.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Writes the whole file on each call; Unity keeps changes in memory and writes them on
        /// Save or at quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// Returns nothing here, and the whole scene loads at the start of the next Frame; Unity
        /// returns an AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadLevelAsync(string name) { Host.Loading = name; }
        /// <summary>
        /// Only raises a flag here: OnApplicationQuit goes out at the end of the current Frame and
        /// Program's loop stops; Unity ends the player.
        /// </summary>
        public static void Quit() { Host.Quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 800 here, whatever the display; Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3 }

    /// <summary>Holds RGB pixels; EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Texture
    {
        byte[] pixels;

        Texture2D() : this(4, 4) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>The screen is blank, so the copied pixels are black.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }
        public void Apply() { }
        public void Compress(bool highQuality) { }

        public byte[] EncodeToPNG()
        {
            var rows = new MemoryStream();
            using (var z = new ZLibStream(rows, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] to, int at, long value)
        {
            for (int i = 0; i < 4; i++) to[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xffffffff;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var word = new byte[4];
            BigEndian(word, 0, data.Length);
            png.Write(word);
            png.Write(typed);
            BigEndian(word, 0, ~crc);
            png.Write(word);
        }
    }

    /// <summary>Reads a file:// URL into a texture of the PNG's size, or logs the error.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            try
            {
                if (!url.StartsWith("file://")) throw new NotSupportedException("only file:// URLs are read");
                var bytes = File.ReadAllBytes(url.Substring("file://".Length));
                if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') throw new InvalidDataException("not a PNG");
                texture = new Texture2D(Size(bytes, 16), Size(bytes, 20)) { name = Path.GetFileName(url) };
            }
            catch (Exception e)
            {
                Debug.LogError("WWW " + url + ": " + e.Message);
            }
        }

        static int Size(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        public bool isDone { get { return true; } }
        public Texture2D texture { get; private set; }
        public void Dispose() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so each run gives the same sequence; Unity seeds its generator anew at
        /// each start.
        /// </summary>
        static readonly System.Random random = new System.Random(0);
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log.Add(message.ToString()); }
        public static void LogWarning(object message) { Host.Log.Add("Warning: " + message); }
        public static void LogError(object message) { Host.Log.Add("Error: " + message); }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing here: each call adds its text, or "texture:" and the texture's name, to
        /// Host.Drawn, and positions and layout options are ignored.
        /// </summary>
        public static void Label(Rect position, string text) { Host.Drawn.Add(text); }
        public static void DrawTexture(Rect position, Texture image) { Host.Drawn.Add("texture:" + image.name); }
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { Host.Drawn.Add(text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { Host.Drawn.Add("texture:" + image.name); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void Space(float pixels) { }

        /// <summary>True in the frame in which the host clicked the button with this text.</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            // True only for the text the host passed to ClickButton, in the next OnGUI and only
            // once; Unity returns true when the user clicks.
            Host.Drawn.Add("[" + text + "]");
            if (Host.clickedButton != text) return false;
            Host.clickedButton = null;
            return true;
        }
    }

    /// <summary>The art is missing: each load gives a blank placeholder named after the path.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Never null here: any path gives a new blank object of the asked type, built with its
            // parameterless constructor even if private; Unity gives null when no asset is at the
            // path.
            var placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = path;
            return placeholder;
        }
    }

    /// <summary>The Android side is the host's: each static call is logged.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// Nothing on the Java side runs here and the arguments are ignored; Unity calls the static
        /// Java method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) { Debug.Log("Android " + className + "." + methodName); }
    }

    /// <summary>The player's side, which the scripts never call: scenes, frames, keys, clicks and
    /// what the screen showed.</summary>
    public static class Host
    {
        public static readonly List<string> Drawn = new List<string>();
        public static readonly List<string> Log = new List<string>();
        /// <summary>Application.Quit was called.</summary>
        public static bool Quit { get; internal set; }
        /// <summary>The scene that Application.LoadLevelAsync asked for, loaded at the next frame.</summary>
        public static string Loading { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
        internal static string clickedButton;
        internal static int building;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static int frame;
        static bool quitSent;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        /// <summary>Starts the app anew with its data in dataPath, in the named scene.</summary>
        public static void Launch(string dataPath, string scene)
        {
            Application.persistentDataPath = dataPath;
            Application.targetFrameRate = -1;
            Quit = quitSent = false;
            Log.Clear();
            held.Clear();
            ScreenshotManager.Relaunch();
            Load(scene);
        }

        /// <summary>Builds the scene in place of the current one; Awake and OnEnable follow once it is whole.</summary>
        static void Load(string scene)
        {
            Loading = null;
            // Old scripts are only marked destroyed, with no OnDisable or OnDestroy; Unity sends
            // both when a scene unloads.
            foreach (var b in behaviours) b.destroyed = true;
            behaviours.Clear();
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            building++;
            try { scenes[scene](); }
            finally { building--; }
            Refresh();
        }

        /// <summary>Keeps a GameObject out of the running scene until Instantiate copies it in.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            return go;
        }

        /// <summary>The object by name, or by a path of names down from it.</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            var go = objects.FirstOrDefault(o => o.name == names[0]);
            foreach (var name in names.Skip(1))
            {
                var child = go == null ? null : go.transform.FindChild(name);
                go = child == null ? null : child.gameObject;
            }
            return go;
        }

        /// <summary>Holds the key down from the next frame on, for the given seconds after it.</summary>
        public static void Hold(KeyCode key, float seconds) { held[key] = Time.time + TimeStep() + seconds; }

        /// <summary>NGUI's click: OnClick to each enabled script on the object, if it is shown.</summary>
        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.GetComponents<MonoBehaviour>().Where(b => b.on).ToList()) Send(b, "OnClick");
        }

        /// <summary>Clicks the GUILayout button with this text in the next frame.</summary>
        public static void ClickButton(string text) { clickedButton = text; }

        /// <summary>
        /// Each frame here lasts exactly 1/targetFrameRate seconds, or 1/60 when none is set, for
        /// both deltaTime and realtimeSinceStartup; in Unity they follow the wall clock.
        /// </summary>
        static float TimeStep() { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }

        public static void Frame()
        {
            if (Loading != null) Load(Loading);
            frame++;
            Time.deltaTime = TimeStep();
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.deltaTime;
            Drawn.Clear();
            foreach (var b in Live())
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in Live())
                if (b.started) Send(b, "Update");
            Resume(r => !(r.body.Current is WaitForEndOfFrame) && r.frame < frame && Time.time >= r.until);
            foreach (var i in invokes.Where(i => Time.time >= i.Item3).ToList())
            {
                invokes.Remove(i);
                if (!i.Item1.destroyed) Send(i.Item1, i.Item2);
            }
            foreach (var b in Live()) Send(b, "OnGUI");
            clickedButton = null;
            Resume(r => r.body.Current is WaitForEndOfFrame);
            if (Quit && !quitSent)
            {
                quitSent = true;
                foreach (var b in Live()) Send(b, "OnApplicationQuit");
            }
        }

        static IEnumerable<MonoBehaviour> Live() { return behaviours.ToArray().Where(b => b.on && !b.destroyed); }

        internal static void Unregister(GameObject go)
        {
            foreach (Transform child in go.transform) Unregister(child.gameObject);
            foreach (var b in go.GetComponents<MonoBehaviour>()) Unregister(b);
            objects.Remove(go);
        }

        internal static void Unregister(MonoBehaviour b)
        {
            b.destroyed = true;
            behaviours.Remove(b);
        }

        /// <summary>Awake when a script first stands in the active scene, OnEnable and OnDisable as
        /// it is shown or hidden.</summary>
        internal static void Refresh()
        {
            if (building > 0) return;
            foreach (var b in behaviours.ToArray())
            {
                bool active = !b.destroyed && b.gameObject.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                bool on = active && b.enabled && b.awoken;
                if (on != b.on)
                {
                    b.on = on;
                    Send(b, on ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>A message by name, public or not, found up the class chain; what it throws is logged.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            var m = Method(b.GetType(), message);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            return m;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float at) { invokes.Add(Tuple.Create(owner, method, at)); }

        /// <summary>Runs the coroutine to its first yield; it goes on frame by frame while its object is active.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            r.frame = frame;
            var wait = r.body.Current as WaitForSeconds;
            r.until = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (due(r) && !Step(r)) routines.Remove(r);
            }
        }
    }
}
