// Stand-in for the Unity engine's scripting API (UnityEngine): the objects, components and services that the
// game's scripts, the example and the tests call, and no more. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the object with its children and components; the copy is live and active even when the
        // original waits under an inactive holder.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Skip(1))
            {
                // Components are copied field by field, so a script field that points into the
                // original's hierarchy still points there; Unity's Instantiate redirects such
                // references to the copy.
                copy.Attach(component.Copy());
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be passed: a component makes the cast throw, while Unity's
            // Destroy removes just that component.
            Engine.Destroy((GameObject)obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no live object carries gives null, and so does an undefined tag, which in
            // Unity throws.
            return Engine.Live().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject Find(string name)
        {
            // Matches whole names only; Unity also takes a path with slashes.
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // Children follow their parent's position; rotation and scale are not handed down.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Detach();
            parent = newParent;
            if (newParent == null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
            position = world;
        }

        internal void Detach()
        {
            if (parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // Looks only at direct children by whole name; Unity's Transform.Find also follows a
            // path with slashes.
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // The seed drives System.Random, so a seed gives other numbers than the same seed does
            // in Unity.
            generator = new System.Random(seed);
        }

        // min inclusive, max exclusive
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The mouse and keys that Engine's setters feed; this machine has no touch screen.
    public static class Input
    {
        internal static bool buttonDown;
        internal static bool buttonUp;
        internal static bool button;
        internal static KeyCode keyDown;
        internal static Vector3 mouse;
        static readonly Touch[] noTouches = new Touch[0];

        public static Vector3 mousePosition { get { return mouse; } }
        public static Touch[] touches { get { return noTouches; } }
        /// <summary>
        /// Only the left button (0) is ever down; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
        /// <summary>
        /// keyDown starts as None, so asking for KeyCode.None gives true here until a key is
        /// pressed; in Unity it gives false.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    // Saved values in a text file of key=value lines: the file that PLAYERPREFS names, else playerprefs.txt in
    // the working directory. Every change is written at once, so the values outlive the program.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Save()
        {
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return Values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Errors go to standard output like plain messages, with no error mark.
            Console.WriteLine(message);
        }
    }

    public class Animator : Behaviour
    {
        HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            // Triggers are never cleared here; Unity resets a trigger once a transition uses it.
            triggers.Add(name);
        }

        // A trigger reads as a set bool, as in Unity's animator parameters.
        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.triggers = new HashSet<string>(triggers);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Debug.Log("Sound: " + name);
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class Application
    {
        // Opens nothing here: the address is only logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // The social platform that Activate() of a plugin sets; nothing is active before that.
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        /// <summary>
        /// Reading localUser before a platform is set throws because Active is null; Unity supplies
        /// a default platform.
        /// </summary>
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, System.Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(System.Action<bool> callback);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}
