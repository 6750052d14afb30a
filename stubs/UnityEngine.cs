// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events and
// UnityEngine.SceneManagement). It is not the engine: it holds only the members that the game's
// scripts, the example and the tests call, and behaves as the scripts rely on. Nothing is drawn
// and nothing is heard; Engine is the host's side, which Unity's own API does not have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scene builders by name, frames of a given length and a fresh start.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static bool building;
        internal static event Action update;
        private static int frame;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Component> starting = new List<Component>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroying = new List<KeyValuePair<Object, float>>();

        public static void AddScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>
        /// One frame: time moves on, then Start, the tweens, the coroutines that are due and the
        /// delayed destroys that are due.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (Component component in starting.ToArray())
            {
                if (component.destroyed || component.gameObject.activeInHierarchy)
                {
                    starting.Remove(component);
                    if (!component.destroyed)
                    {
                        component.Call("Start");
                    }
                }
            }
            // This stub never sends Update, OnEnable or OnDestroy messages, unlike Unity, which
            // calls each active MonoBehaviour's Update every frame; only this update event, which
            // the tweens subscribe to, runs.
            update?.Invoke();
            foreach (Coroutine routine in routines.ToArray())
            {
                if (routine.owner == null)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && Time.time + 0.0001f >= routine.time)
                {
                    Step(routine);
                }
            }
            foreach (KeyValuePair<Object, float> pending in destroying.ToArray())
            {
                if (Time.time + 0.0001f >= pending.Value)
                {
                    destroying.Remove(pending);
                    Object.Destroy(pending.Key);
                }
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and forgets time and waiting work; saved prefs stay,
        /// as they do on the phone.
        /// </summary>
        public static void Reset()
        {
            foreach (Transform root in roots.ToArray())
            {
                Object.Destroy(root.gameObject);
            }
            starting.Clear();
            routines.Clear();
            destroying.Clear();
            Time.time = 0;
        }

        /// <summary>
        /// This stub destroys the old roots and builds the new scene at once, unlike Unity's
        /// SceneManager.LoadScene, which completes the load on the next frame.
        /// </summary>
        internal static void LoadScene(string name)
        {
            Action builder = scenes[name];
            foreach (Transform root in roots.ToArray())
            {
                if (!root.gameObject.kept)
                {
                    Object.Destroy(root.gameObject);
                }
            }
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (Transform root in roots.ToArray())
            {
                Wake(root.gameObject);
            }
        }

        internal static IEnumerable<GameObject> Tree(Transform top)
        {
            yield return top.gameObject;
            foreach (Transform child in top.children.ToArray())
            {
                foreach (GameObject gameObject in Tree(child))
                {
                    yield return gameObject;
                }
            }
        }

        internal static IEnumerable<GameObject> Objects() => roots.ToArray().SelectMany(Tree);

        internal static void Wake(GameObject top)
        {
            if (building)
            {
                return;
            }
            foreach (GameObject gameObject in Tree(top.transform).ToList())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (!component.awoken && !component.destroyed && gameObject.activeInHierarchy)
                    {
                        component.awoken = true;
                        if (component is MonoBehaviour)
                        {
                            starting.Add(component);
                            component.Call("Awake");
                        }
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                routines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            coroutine.time = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void DestroyLater(Object target, float delay) => destroying.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object counts as null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the original's whole GameObject hierarchy to the root: field values, lists, arrays
        /// and events are copied, and references into the hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool building = Engine.building;
            Engine.building = true;
            GameObject copy = CopyHierarchy(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                // All instance fields are copied here, private unmarked ones too, and delegates
                // are rebound to the copies, unlike Unity's Instantiate, which copies only
                // serialized fields.
                for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(Transform) && type != typeof(GameObject); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                    }
                }
            }
            Engine.building = building;
            Engine.Wake(copy);
            return (T)copies[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(component => !(component is Transform)))
            {
                Component added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.gameObject = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyHierarchy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object original:
                    return copies.TryGetValue(original, out Object copy) ? copy : original;
                case Delegate call:
                    return Delegate.Combine(call.GetInvocationList().Select(single =>
                        single.Target is Object target && copies.TryGetValue(target, out Object copied)
                            ? Delegate.CreateDelegate(single.GetType(), copied, single.Method) : single).ToArray());
                case UnityEventBase unityEvent:
                    UnityEventBase eventCopy = (UnityEventBase)Activator.CreateInstance(unityEvent.GetType());
                    eventCopy.listeners = (List<Delegate>)CopyValue(unityEvent.listeners, copies);
                    return eventCopy;
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
                    }
                    return arrayCopy;
                case IList list:
                    IList listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, copies));
                    }
                    return listCopy;
                default:
                    return value;
            }
        }

        /// <summary>
        /// A GameObject goes with its children, a component goes alone, anything else is only
        /// marked destroyed.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // The object is marked destroyed at once here, unlike Unity, where the actual
            // destruction happens after the current Update loop.
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.transform.siblings.Remove(gameObject.transform);
                foreach (GameObject part in Engine.Tree(gameObject.transform))
                {
                    part.destroyed = true;
                    part.components.ForEach(component => component.destroyed = true);
                }
            }
            else
            {
                obj.destroyed = true;
                (obj as Component)?.gameObject.components.Remove((Component)obj);
            }
        }

        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);

        /// <summary>
        /// This stub keeps the whole root above a child object, unlike Unity, where
        /// DontDestroyOnLoad only works for root GameObjects and components on them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.kept = true;

        /// <summary>
        /// Components on active objects only, in hierarchy order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Objects().Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, while Unity gives a plain
            // Transform unless the object is made for the UI.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// First adds what [RequireComponent] names; wakes the component at once where the object is
        /// active, unless a scene is being built.
        /// </summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in required.types.Where(needed => !components.Any(needed.IsInstanceOfType)))
                {
                    AddComponent(needed);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        /// <summary>
        /// A name containing '/' is not treated as a path here, unlike Unity's Find, which follows
        /// such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(gameObject => gameObject.activeInHierarchy && gameObject.name == name);
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once; null and WaitForEndOfFrame resume on a later frame,
        /// WaitForSeconds after that much game time.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float time;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;

        public Transform parent => parentTransform;

        public Transform root => parent == null ? this : parent.root;

        public int childCount => children.Count;

        internal List<Transform> siblings => parent == null ? Engine.roots : parent.children;

        /// <summary>
        /// The parents' local positions added; no rotation or scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            siblings.Remove(this);
            parentTransform = newParent;
            siblings.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Wake(gameObject);
        }

        public void SetAsLastSibling() => SetSiblingIndex(siblings.Count - 1);

        public void SetSiblingIndex(int index)
        {
            siblings.Remove(this);
            siblings.Insert(index, this);
        }
    }

    public class RectTransform : Transform { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        /// <summary>
        /// Plays nothing in this stub, and neither does ParticleSystem.Play below; both calls only
        /// return.
        /// </summary>
        public void Play() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public enum TextureFormat
    {
        RGB24
    }

    /// <summary>
    /// Holds no pixels: there is no renderer.
    /// </summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }

        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(params Type[] types) => this.types = types;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Kept in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static float GetFloat(string key) => prefs.TryGetValue(key, out object value) && value is float number ? number : 0;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        /// <summary>
        /// Set by the host.
        /// </summary>
        public static string productName { get; set; } = "";

        public static string persistentDataPath
        {
            // Unity gives a per-platform folder for the app's data; this stub joins the system
            // temp folder with productName, so the path changes whenever productName does.
            get { return Path.Combine(Path.GetTempPath(), productName); }
        }

        public static event Action quitting;

        /// <summary>
        /// Prints the address instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);

        /// <summary>
        /// Only the quitting event is raised here, and the program keeps running until the host
        /// stops it, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values in this stub; Unity reports the current screen's size in pixels.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>
    /// Only ButtonSnapshot's unused ScreenshotCoroutine calls this and the Android classes below.
    /// </summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// Always default here, and Call and CallStatic reach no Java class, unlike Unity on
        /// Android, which calls into Java.
        /// </summary>
        public T GetStatic<T>(string fieldName) => default(T);

        public T CallStatic<T>(string methodName, params object[] args) => default(T);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        private float sliderValue;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Kept in 0..1; a changed value calls onValueChanged.
        /// </summary>
        public float value
        {
            get { return sliderValue; }
            set
            {
                float clamped = Mathf.Clamp(value, 0, 1);
                if (clamped != sliderValue)
                {
                    sliderValue = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, runs the scene's builder, then
        /// wakes the new objects.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
