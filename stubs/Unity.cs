// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.SceneManagement):
// not Unity. No rendering, physics or audio. It keeps the objects and components, runs their
// messages, coroutines and invokes in the engine's order, copies with Instantiate and loads scenes;
// Host drives the frames for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        public static void LoadSceneAsync(string sceneName) { Host.pendingScene = Host.scenes.FindIndex(s => s.name == sceneName); }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The engine's side of the frames: the scenes, the live objects, the coroutines and invokes.
    /// </summary>
    public static class Host
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static List<GameObject> held;
        internal static int pendingScene = -1;
        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        public static void Click(UI.Button button)
        {
            if (button && button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Step(Time.fixedDeltaTime);
        }

        public static void Step(float seconds)
        {
            if (pendingScene >= 0) LoadNow();
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            foreach (Component c in components.ToArray())
                if (c.live && !c.started) { c.started = true; Call(c, "Start"); }
            // FixedUpdate runs once per step whatever Time.timeScale is. Unity runs it once for
            // each fixed step that fits in scaled time, so not at all while timeScale is 0.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (var invoke in invokes.ToArray())
            {
                if (!invokes.Contains(invoke) || invoke.at > Time.time) continue;
                invokes.Remove(invoke);
                if (invoke.rate > 0) invokes.Add((invoke.owner, invoke.method, invoke.at + invoke.rate, invoke.rate));
                Call(invoke.owner, invoke.method);
            }
            foreach (var routine in routines.ToArray())
                if (routine.at <= Time.time && routines.Remove(routine)) Advance(routine.owner, routine.routine);
            Broadcast("LateUpdate");
            labels.Clear();
            Broadcast("OnGUI");
        }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Destroy(g);
            scenes.Clear(); routines.Clear(); invokes.Clear(); nextKeys.Clear(); labels.Clear();
            pendingScene = -1;
            Time.time = 0;
            Time.timeScale = 1;
        }

        static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keep) Destroy(g);
            Hold(scenes[index].build);
        }

        /// <summary>Objects made while building wake only when the build is done, as in a loaded scene.</summary>
        internal static void Hold(Action build)
        {
            if (held != null) { build(); return; }
            var made = held = new List<GameObject>();
            try { build(); }
            finally { held = null; }
            foreach (GameObject g in made) g.held = false;
            foreach (GameObject g in made)
                foreach (Component c in g.components.ToArray()) Wake(c);
        }

        static void Broadcast(string method)
        {
            foreach (Component c in components.ToArray())
                if (c.live) Call(c, method);
        }

        /// <summary>Awake when first active in the hierarchy, then OnEnable while enabled.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed || c.gameObject.held || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.live) { c.live = true; Call(c, "OnEnable"); }
        }

        internal static void Sleep(Component c)
        {
            if (!c.live) return;
            c.live = false;
            Call(c, "OnDisable");
        }

        internal static void Activate(GameObject g, bool active)
        {
            if (!active) routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Component c in g.components.ToArray())
                if (active) Wake(c); else Sleep(c);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void Destroy(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Activate(g, false);
            Destroyed(g);
            g.transform.SetParent(null);
        }

        static void Destroyed(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) Destroyed(child.gameObject);
            foreach (Component c in g.components)
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                components.Remove(c);
            }
            g.destroyed = true;
            objects.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
            invokes.RemoveAll(i => i.owner.gameObject == g);
        }

        internal static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            routines.Add((owner, routine, routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity));
        }

        /// <summary>Calls a message the way the engine does: by name, private ones included.</summary>
        internal static void Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name, args.Length)] = method;
            }
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static void Destroy(Object obj)
        {
            // Destroying a Component does nothing here, and a GameObject goes at once, running
            // OnDisable and OnDestroy on the spot. Unity also removes components, and it holds the
            // actual destruction until after the current Update loop.
            if (obj is GameObject g) Host.Destroy(g);
        }

        /// <summary>
        /// The cast makes a Component argument throw InvalidCastException, while Unity accepts a
        /// component and keeps its whole game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }

        /// <summary>
        /// Copies the object with its children and components; fields that point inside the copied
        /// tree point at the copy's counterparts. The copy wakes when it is whole.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Host.Hold(() =>
            {
                copy = Copy(original, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
            });
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            { layer = original.layer, tag = original.tag, active = original.active };
            map[original] = copy;
            copy.transform.SetParent(parent, false);
            foreach (Component c in original.components)
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
            // Only public fields are copied, and they are copied by reference. The exceptions are
            // that arrays and generic lists are rebuilt, and that Unity objects inside the copied
            // tree are swapped for their copies. Unity also copies private [SerializeField] fields
            // and gives the clone its own instances of serializable plain classes, while here the
            // original and the clone share those objects.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value != null && map.TryGetValue(value, out object counterpart) ? counterpart : value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, held;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            held = Host.held != null;
            Host.held?.Add(this);
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!held && was != activeInHierarchy) Host.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Host.components.Add(c);
            Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the method on every component that has it; nothing on an inactive object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // With no component that has the method, nothing happens. Unity's default
            // RequireReceiver option logs an error in that case.
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) Host.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started, live;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool CompareTag(string tag) => owner.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value) Host.Wake(this); else Host.Sleep(this);
            }
        }

        public bool isActiveAndEnabled => on && owner.activeInHierarchy;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; it goes on after Update, on scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) { Host.Advance(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Host.routines.RemoveAll(r => r.routine == routine); }
        public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time, 0)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add((this, methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unlike Unity, this does not call Awake or OnEnable on the new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        /// <summary>Parents move their children; rotation and scale stay each object's own.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (!gameObject.held && !gameObject.destroyed && was != gameObject.activeInHierarchy) Host.Activate(gameObject, !was);
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string persistentDataPath = ".", dataPath = ".";
        /// <summary>
        /// Only logs the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum KeyCode { Q }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        public int value;

        /// <summary>The built-in layers 0-5; any other name gets the next free number from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a layer name that the project does not define, while here the
            // name is registered and given a number.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class JsonUtility
    {
        static System.Text.Json.JsonSerializerOptions Options(bool pretty) =>
            new System.Text.Json.JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty };

        /// <summary>
        /// System.Text.Json also writes public properties, while Unity's JsonUtility writes only
        /// serializable fields and ignores properties.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, Options(false));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed numbers that can be set by hand, while Unity reports the actual window
        /// size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Host.labels.Add(text); }
    }
}
