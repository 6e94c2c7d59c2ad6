// The host's part that Unity's player does for a game; this is no Unity API. It keeps the scene, runs its
// frames in Unity's order and takes the mouse and keys that a player would give.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static int frames;
        static bool loaded;
        static bool pressed;
        static bool released;
        static KeyCode key;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wake;
        }

        static float Now { get { return frames * FrameTime; } }

        // A new launch: the scene, time, coroutines and input are gone; PlayerPrefs stay.
        public static void Reset()
        {
            roots.ForEach(Kill);
            roots.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            frames = 0;
            loaded = pressed = released = Input.button = false;
            key = KeyCode.None;
        }

        // GetMouseButtonDown is true in the one frame after the press, GetMouseButtonUp after the release.
        public static void MouseDown(Vector2 at)
        {
            Input.mouse = at;
            Input.button = pressed = true;
        }

        public static void MouseMove(Vector2 to)
        {
            Input.mouse = to;
        }

        public static void MouseUp()
        {
            Input.button = false;
            released = true;
        }

        // The key counts as pressed in the next frame.
        public static void PressKey(KeyCode pressedKey)
        {
            key = pressedKey;
        }

        public static void Frame()
        {
            loaded = true;
            Input.buttonDown = pressed;
            Input.buttonUp = released;
            Input.keyDown = key;
            pressed = released = false;
            key = KeyCode.None;

            foreach (GameObject root in roots.ToList())
            {
                Awaken(root);
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awoken && behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Run("FixedUpdate");
            Physics.Step();
            Run("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed || (Now >= routine.wake - 0.001f && !Advance(routine)))
                {
                    routines.Remove(routine);
                }
            }
            Run("LateUpdate");

            frames++;
            foreach (KeyValuePair<GameObject, float> due in doomed.Where(d => d.Value <= Now + 0.001f).ToList())
            {
                doomed.Remove(due.Key);
                due.Key.transform.Detach();
                Kill(due.Key);
            }
            Input.buttonDown = Input.buttonUp = false;
            Input.keyDown = KeyCode.None;
        }

        // Awake runs once, when the object is first active in the hierarchy after the scene has loaded.
        internal static void Awaken(GameObject gameObject)
        {
            if (!loaded || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Destroy(GameObject gameObject, float delay)
        {
            float due;
            if (!doomed.TryGetValue(gameObject, out due) || Now + delay < due)
            {
                doomed[gameObject] = Now + delay;
            }
        }

        static void Kill(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs the routine to its next yield: null waits one frame, WaitForSeconds its time.
        static bool Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.wake = Now + (wait == null ? FrameTime : wait.seconds);
            return true;
        }

        // The objects active in the hierarchy, parents before their children.
        internal static List<GameObject> Live()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject root in roots)
            {
                Collect(root, live);
            }
            return live;
        }

        static void Collect(GameObject gameObject, List<GameObject> live)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            live.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Collect(child.gameObject, live);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Calls the script's own method of that name, if it has one; as in Unity, an exception in it is logged
        // and the frame goes on.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
