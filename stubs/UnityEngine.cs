// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and a tiny frame
// loop, plainly, with only what the game and its framework call. Unity itself does not run here.
// Every transform is a RectTransform, and coroutines run to their end at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            CloneTree(source, null, map);
            // Fields that point into the cloned hierarchy are pointed at the clone's own objects.
            foreach (var clone in map.Values.OfType<Component>())
            {
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object target && map.TryGetValue(target, out var mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                    }
                }
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
            map[source] = go;
            go.m_active = source.m_active;
            go.transform.CopyLayout(source.transform);
            go.transform.SetParent(parent, false);
            map[source.transform] = go.transform;
            foreach (var component in source.m_components.Where(c => !(c is Transform)))
            {
                var clone = component.Clone(go);
                go.m_components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>
        /// Textures and sprites hold no engine memory here, so there is nothing to free.
        /// </summary>
        public static void Destroy(Object target)
        {
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            GameObject.s_kept.Add(go);
        }
    }

    public class GameObject : Object
    {
        // The root objects of the loaded scene, and those kept across scene loads.
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> s_kept = new HashSet<GameObject>();

        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            s_roots.Add(this);
        }

        public RectTransform transform { get; }

        public bool activeSelf => m_active;

        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(m_components.OfType<T>());
            foreach (Transform child in transform)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public RectTransform transform => m_gameObject.transform;

        public new string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal Component Clone(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.m_gameObject = owner;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Runs the routine to its end at once, nested routines included; other yielded values
        /// (a WWW that has already arrived) are passed over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    StartCoroutine(nested);
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => m_parent;

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            GameObject.s_roots.Remove(gameObject);
            if (parent == null)
            {
                GameObject.s_roots.Add(gameObject);
            }
            else
            {
                parent.m_children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// A rect laid out against its parent's rect: the anchors stretch it with the parent, sizeDelta
    /// is added, and anchoredPosition places the pivot relative to the anchors.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect
        {
            get
            {
                var parentSize = parent == null ? new Vector2(0, 0) : parent.GetComponent<RectTransform>().rect.size;
                var width = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                var height = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        public Vector2 offsetMin
        {
            get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
            set
            {
                var offset = value - offsetMin;
                sizeDelta = sizeDelta - offset;
                anchoredPosition = anchoredPosition + new Vector2(offset.x * (1 - pivot.x), offset.y * (1 - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1 - pivot.x), anchoredPosition.y + sizeDelta.y * (1 - pivot.y)); }
            set
            {
                var offset = value - offsetMax;
                sizeDelta = sizeDelta + offset;
                anchoredPosition = anchoredPosition + new Vector2(offset.x * pivot.x, offset.y * pivot.y);
            }
        }

        internal void CopyLayout(RectTransform other)
        {
            anchorMin = other.anchorMin;
            anchorMax = other.anchorMax;
            pivot = other.pivot;
            anchoredPosition = other.anchoredPosition;
            sizeDelta = other.sizeDelta;
            localScale = other.localScale;
        }
    }

    /// <summary>
    /// The stand-in's player: what Unity does each frame and when the application pauses or quits.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// One frame: Awake and Start on the behaviours new to the active hierarchy, then Update on
        /// all of them, then the scene load asked for, as Unity ends a frame.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            var behaviours = Behaviours();
            var fresh = behaviours.Where(b => !b.m_started).ToList();
            fresh.ForEach(b => b.m_started = true);
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => Call(b, "Start"));
            behaviours.ForEach(b => Call(b, "Update"));
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// Sends a message, as Unity does for OnApplicationPause and OnApplicationQuit, to every
        /// active behaviour that has the method.
        /// </summary>
        public static void Send(string method, params object[] args)
        {
            Behaviours().ForEach(b => Call(b, method, args));
        }

        /// <summary>
        /// Drops every object, as a fresh start of the player would.
        /// </summary>
        public static void Reset()
        {
            GameObject.s_roots.Clear();
            GameObject.s_kept.Clear();
            SceneManagement.SceneManager.Reset();
            Application.platform = RuntimePlatform.Android;
        }

        internal static void DestroySceneObjects()
        {
            GameObject.s_roots.RemoveAll(go => !GameObject.s_kept.Contains(go));
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return GameObject.s_roots.ToList().SelectMany(go => go.GetComponentsInChildren<MonoBehaviour>()).ToList();
        }

        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            var info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            info?.Invoke(behaviour, args);
        }
    }

    public static class Application
    {
        private static string s_dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-data");

        /// <summary>
        /// A folder that exists, as on a device.
        /// </summary>
        public static string persistentDataPath
        {
            get { return System.IO.Directory.CreateDirectory(s_dataPath).FullName; }
            set { s_dataPath = value; }
        }

        /// <summary>
        /// The device the game runs on; settable so a run can be an iPhone's.
        /// </summary>
        public static RuntimePlatform platform { get; set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }

        public static void Quit()
        {
            Player.Send("OnApplicationQuit");
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message, Object context = null)
        {
            Console.WriteLine("warning: " + message);
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: playing prints the clip, and only a looping clip stays playing.
    /// </summary>
    public class AudioSource : Component
    {
        private bool m_playing;

        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying => m_playing && loop;

        public void Play()
        {
            m_playing = true;
            Console.WriteLine("[sound] " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume);
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
