// Stand-in for the Unity engine: a plain scene graph and frame loop with only the members the
// game's scripts, the host and the LeanTween stand-in use. It renders nothing and plays no sound.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A component goes with its object.
        public static implicit operator bool(Object o) { return o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) { Engine.toDestroy.Add(o); }

        public static void DontDestroyOnLoad(Object o) { GameObject.Of(o).kept = true; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool self = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a plain GameObject gets
            // a Transform; the host's RectTransform casts rely on this.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        internal static GameObject Of(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(System.Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public bool activeSelf { get { return self; } }

        public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy && !Engine.building)
                Engine.Enable(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        /// <summary>
        /// A tag that is not defined gives an empty array here, and null from
        /// FindGameObjectWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }

        // Calls the named method on each script, passing the value where the method takes one.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                    received |= script.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal bool Call(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == methodName);
            if (m == null)
                return false;
            ParameterInfo[] p = m.GetParameters();
            object result = m.Invoke(this, p.Length == 0 ? null : new[] { Boo.Lang.Runtime.RuntimeServices.Coerce(value, p[0].ParameterType) });
            if (result is IEnumerator routine)
                StartCoroutine_Auto(routine);
            return true;
        }

        // Runs to the first yield at once.
        public void StartCoroutine_Auto(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, it = routine }); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field: a parent neither moves nor scales its children here, unlike
        /// Unity, where position is in world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// anchoredPosition here is just the x and y of position, with no anchors or pivot, unlike
        /// Unity.
        /// </summary>
        public Vector2 anchoredPosition { get { return position; } set { position = new Vector3(value.x, value.y, position.z); } }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Degrees; turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = Mathf.Deg2Rad / 2;
            return new Quaternion(0, Mathf.Sin(y * h), 0, (float)System.Math.Cos(y * h)) * new Quaternion(Mathf.Sin(x * h), 0, 0, (float)System.Math.Cos(x * h)) * new Quaternion(0, 0, Mathf.Sin(z * h), (float)System.Math.Cos(z * h));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180);

        public static float Sin(float f) { return (float)System.Math.Sin(f); }

        public static float Abs(float f) { return System.Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>
        /// NextDouble never returns 1, unlike Unity's Random.value, which can return 1.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;

        public static float time { get { return (float)now; } }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets the input for the next frame; the frame clears it.
    public static class Input
    {
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// Only button 0 can ever read as pressed in this stub.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Clear()
        {
            keysDown.Clear();
            touches.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum SystemLanguage { English, Italian }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage;
        public static string loadedLevelName;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
            Engine.quit = true;
        }
    }

    // Kept in memory, and in the file the host names, read back on first use.
    public static class PlayerPrefs
    {
        public static string file;
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                    if (file != null && System.IO.File.Exists(file))
                        foreach (string line in System.IO.File.ReadAllLines(file))
                            data[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
                }
                return data;
            }
        }

        internal static void Reset() { data = null; file = null; }

        public static void SetInt(string key, int value) { Data[key] = value.ToString(); }

        public static void SetFloat(string key, float value) { Data[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }

        public static void SetString(string key, string value) { Data[key] = value; }

        public static int GetInt(string key) { return HasKey(key) ? int.Parse(Data[key]) : 0; }

        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Data[key], System.Globalization.CultureInfo.InvariantCulture) : 0; }

        public static string GetString(string key) { return HasKey(key) ? Data[key] : ""; }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void Save()
        {
            if (file != null)
                System.IO.File.WriteAllLines(file, Data.Select(e => e.Key + "\t" + e.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }

        public static void LogError(object message) { System.Console.WriteLine("ERROR: " + message); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute, isPlaying;

        public void Play()
        {
            isPlaying = true;
            // isPlaying is never set back to false here, unlike Unity, where it turns false once
            // the clip ends.
            if (!mute)
                Debug.Log(gameObject.name + " plays " + (clip ? clip.name : "nothing"));
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public class TextAreaAttribute : System.Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    // The host's entry point: scenes, frames, reset.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double until;
            public int frame;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<string> scenes = new List<string>();
        static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string pendingLevel;
        internal static bool building;
        static int frameCount;
        public static bool quit;

        public static void Scene(string name, System.Action build)
        {
            scenes.Add(name);
            builders[name] = build;
        }

        // Builds the first scene, with no OnLevelWasLoaded.
        public static void Start(string name) { Build(name); }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> scripts = Active();
            // This stub never calls Awake, OnDisable or OnDestroy, unlike Unity; a script's Start
            // runs on the first frame its object is active.
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                s.started = true;
                s.Call("Start", null);
            }
            foreach (MonoBehaviour s in scripts.Where(s => s.started && s.gameObject.activeInHierarchy))
                s.Call("Update", null);
            foreach (Routine r in routines.ToList())
                if (r.it.Current is WaitForSeconds ? Time.now >= r.until - 1e-5 : r.it.Current == null && r.frame < frameCount)
                    Wake(r);
            foreach (Routine r in routines.ToList())
                if (r.it.Current is WaitForEndOfFrame)
                    Wake(r);
            foreach (Object o in toDestroy.ToList())
                Remove(GameObject.Of(o));
            toDestroy.Clear();
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                if (builders.ContainsKey(name))
                {
                    foreach (GameObject o in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
                        Remove(o);
                    Build(name);
                    Broadcast("OnLevelWasLoaded", scenes.IndexOf(name));
                }
                else
                    Debug.LogError("No scene " + name);
            }
            Input.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            scenes.Clear();
            builders.Clear();
            routines.Clear();
            toDestroy.Clear();
            pendingLevel = null;
            quit = false;
            frameCount = 0;
            Time.now = 0;
            Time.timeScale = 1;
            PlayerPrefs.Reset();
            AudioListener.volume = 1;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.systemLanguage = SystemLanguage.English;
            Application.loadedLevelName = null;
            Input.Clear();
        }

        static void Build(string name)
        {
            int first = objects.Count;
            building = true;
            builders[name]();
            building = false;
            System.Console.WriteLine("Scene " + name);
            Application.loadedLevelName = name;
            foreach (GameObject o in objects.Skip(first).Where(o => o.activeInHierarchy).ToList())
                o.SendMessage("OnEnable", null, SendMessageOptions.DontRequireReceiver);
        }

        static List<MonoBehaviour> Active() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

        internal static void Broadcast(string methodName, object value)
        {
            foreach (GameObject o in objects.ToList())
                o.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        // OnEnable for an object that became active and its active children.
        internal static void Enable(GameObject o)
        {
            o.SendMessage("OnEnable", null, SendMessageOptions.DontRequireReceiver);
            foreach (GameObject child in objects.Where(c => c.transform.parent == o.transform && c.self).ToList())
                Enable(child);
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (GameObject child in objects.Where(c => c.transform.parent == o.transform).ToList())
                Remove(child);
        }

        static void Wake(Routine r)
        {
            routines.Remove(r);
            if (r.owner.gameObject.activeInHierarchy)
                Resume(r);
        }

        internal static void Resume(Routine r)
        {
            if (!r.it.MoveNext())
                return;
            if (r.it.Current is WaitForSeconds wait)
                r.until = Time.now + wait.seconds;
            r.frame = frameCount;
            routines.Add(r);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Component
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
