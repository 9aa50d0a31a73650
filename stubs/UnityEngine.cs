// Stand-in for the Unity engine, which does not run here: only the members that the game's scripts call,
// doing the engine's own work for them (frames, objects, copies, scenes, input, saved prefs) with no
// rendering, layout or physics. A position is a plain value. The class Engine holds the few members that
// only the start and the tests use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: the frame loop, input, scenes and output that the engine's host would give.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The lines that the stand-ins printed, for the start to show.</summary>
        public static readonly List<string> printed = new List<string>();
        public static bool quit;
        /// <summary>Where PlayerPrefs.Save writes the saved game.</summary>
        public static string savePath = "savegame.txt";

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string nextScene;
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static Touch[] nextTouches = new Touch[0];
        static KeyCode? nextKey;

        public static void Scene(string name, Action build) => scenes[name] = build;
        public static void SetTouch(TouchPhase phase, float x, float y) => nextTouches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
        public static void SetKey(KeyCode key) => nextKey = key;
        internal static void Print(string line) => printed.Add(line);

        /// <summary>One frame: Start where due, every Update, then the end of the frame (destroys, scene load).</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.touches = nextTouches;
            Input.key = nextKey;
            nextTouches = new Touch[0];
            nextKey = null;
            foreach (Behaviour b in Live())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in Live())
            {
                if (b.started && b.isActiveAndEnabled)
                    Call(b, "Update");
            }
            foreach (GameObject g in toDestroy.ToArray())
                Remove(g);
            toDestroy.Clear();
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                foreach (GameObject g in objects.ToArray())
                {
                    if (g.transform.parent == null && !g.kept)
                        Remove(g);
                }
                scenes[name]();
            }
        }

        /// <summary>Stand-in only: a restart of the program, with nothing left in memory.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                Remove(g);
            toDestroy.Clear();
            printed.Clear();
            nextScene = null;
            quit = false;
            nextTouches = new Touch[0];
            nextKey = null;
            PlayerPrefs.values = null;
        }

        static List<Behaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        internal static void Destroy(GameObject g) => toDestroy.Add(g);

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray())
                Remove(child.gameObject);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.SetParent(null);
            objects.Remove(g);
        }

        /// <summary>Calls a script's method by name, as the engine and SendMessage do; returns false where there is none.</summary>
        internal static bool Call(object target, string method, object value = null)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name != method || p.Length != (value == null ? 0 : 1))
                        continue;
                    object[] args = value == null ? null : new[] { p[0].ParameterType.IsEnum ? Enum.ToObject(p[0].ParameterType, value) : Convert.ChangeType(value, p[0].ParameterType) };
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Copies an object with its children and components; references inside the original point inside the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object inside))
                            f.SetValue(c, inside);
                    }
                }
            }
            // Awake runs here on every copied script, even on an inactive copy; Unity runs Awake
            // only once the object is first active.
            foreach (Component c in map.Values.OfType<MonoBehaviour>())
                Call(c, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component cc = c.Clone();
                if (cc is Behaviour b)
                    b.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, as a component gives a null original and fails;
        /// Unity copies the component's object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original as GameObject) as T;

        /// <summary>Takes effect at the end of the frame; the object then compares equal to null.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject ?? ((Component)obj).gameObject);

        /// <summary>
        /// Any object is marked here, child or root; Unity keeps only root objects this way, and
        /// here a marked child still goes with its root at a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Awake runs as the component is added.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs at once even on an inactive object, where Unity waits until the object
            // becomes active.
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped in silence; Unity's default options log an
            // error when a message finds no receiver.
            foreach (Component c in components.ToArray())
                Engine.Call(c, methodName, value);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// MemberwiseClone copies every field, private ones too, and shallowly, so a list or
        /// dictionary stays shared between original and copy; Unity's Instantiate copies serialized
        /// fields only and gives each copy its own.
        /// </summary>
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored and position never changes; in Unity, false keeps the
        /// local position, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    /// <summary>Holds integer state values; an event that the scene sets for a value reaches the object's scripts after its time.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, int> values;
        readonly Dictionary<int, (float time, string method)> events = new Dictionary<int, (float, string)>();
        string pending;
        float left;

        /// <summary>Stand-in only: what the scene's animation clip calls at its end.</summary>
        public void OnState(int value, float time, string method) => events[value] = (time, method);

        public void SetInteger(string name, int value)
        {
            (values ??= new Dictionary<string, int>())[name] = value;
            pending = null;
            if (events.TryGetValue(value, out var e))
                (left, pending) = e;
        }

        public int GetInteger(string name) => values != null && values.TryGetValue(name, out int v) ? v : 0;

        void Update()
        {
            if (pending == null || (left -= Time.deltaTime) > 0)
                return;
            string method = pending;
            pending = null;
            gameObject.SendMessage(method);
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("Sound: " + clip.name);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>No art or sound ships: a blank placeholder named after its path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(Engine.savePath))
                    {
                        foreach (string[] kv in File.ReadAllLines(Engine.savePath).Select(l => l.Split('=')))
                            values[kv[0]] = int.Parse(kv[1]);
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Engine.savePath, Values.Select(kv => kv.Key + "=" + kv.Value));
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static KeyCode? key;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity's, this leaves the process running: it prints a line and sets Engine.quit,
        /// which the start's read loop checks before reading again.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("Application: quit");
            Engine.quit = true;
        }
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("Social: score " + score + " reported to " + board);
            // The callback always gets true, at once; in Unity it carries the platform's result.
            callback(true);
        }

        public static void ShowLeaderboardUI() => Engine.Print("Social: leaderboard shown");
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta)
                return target;
            float k = maxDistanceDelta / length;
            return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
        }

        /// <summary>
        /// Exact comparison, where Unity treats vectors closer than about 1e-5 as equal;
        /// MoveTowards here returns the target itself on arrival, so exact equality still holds
        /// there.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        /// <summary>
        /// Each channel is truncated and not clamped; Unity clamps to 0..1 and rounds, so 0.5 gives
        /// 127 here and 128 there.
        /// </summary>
        public static implicit operator Color32(Color c) => new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));

        public static Color32 Lerp(Color32 a, Color32 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, everything not kept by DontDestroyOnLoad goes and the scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    using System.Collections.Generic;

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Any value is kept; Unity's slider clamps value between its minimum and maximum, 0 and 1
        /// by default.
        /// </summary>
        public float value;
    }

    public class Button : MonoBehaviour { }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
        public abstract void ModifyMesh(VertexHelper helper);
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        public int currentVertCount => vertices.Count;
        public void AddVert(UIVertex vertex) => vertices.Add(vertex);
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
    }
}
