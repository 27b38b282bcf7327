// Stand-in for the Unity engine's player loop (UnityEngine): levels, frames, messages found by name,
// coroutines, delayed destroys, trigger overlaps and visibility. The host (example/, tests/) calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        /// <summary>Runs once a frame after Update, as a plug-in's own updater would.</summary>
        public static event Action Tick;
        internal static bool building;
        internal static string pending;
        internal static List<(GameObject go, float at)> later = new List<(GameObject, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<string, Action> levels = new Dictionary<string, Action>();

        public static void Register(string level, Action build) => levels[level] = build;

        /// <summary>Destroys every object, builds the level, then wakes what it left active.</summary>
        public static void Load(string level)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Destroy(go);
            building = true;
            try { levels[level](); }
            finally { building = false; }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Activate(go);
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset that only Instantiate copies.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>A touch that the next frame's scripts see.</summary>
        public static void Touch() => Input.touched = true;

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++) Step();
        }

        /// <summary>One frame; input (a click, an animation event) is delivered after the frame's time is set,
        /// before the updates.</summary>
        public static void Step(Action input = null)
        {
            // Each frame lasts exactly frameTime, scaled, whereas Unity measures the real time
            // since the last frame.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            input?.Invoke();
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
                if (Alive(b)) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent; FixedUpdate and LateUpdate, which Unity also calls,
            // never run.
            foreach (MonoBehaviour b in live)
                if (Alive(b)) Send(b, "Update");
            Tick?.Invoke();
            foreach (var r in routines.ToList())
                if (r.at <= Time.time) { routines.Remove(r); Resume(r.owner, r.routine); }
            Triggers();
            Visibility();
            foreach (var l in later.ToList())
                if (l.at <= Time.time) { later.Remove(l); Destroy(l.go); }
            Input.touched = false;
            if (pending != null)
            {
                string level = pending;
                pending = null;
                Load(level);
            }
        }

        static bool Alive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Sends a message to every script on the object; false when none has it.</summary>
        public static bool SendAll(GameObject go, string message, params object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) found |= Send(b, message, args);
            return found;
        }

        static bool Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return false;
            // As in the engine, an exception in a script is logged and the frame goes on.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            return true;
        }

        /// <summary>Awake on first activation, then OnEnable.</summary>
        internal static void Enable(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Enable(c);
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            go.transform.position = original.transform.position;
            go.transform.rotation = original.transform.rotation;
            go.transform.localScale = original.transform.localScale;
            go.transform.parent = parent;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.Copy();
                copy.gameObject = go;
                copy.awoken = copy.started = false;
                go.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, go.transform);
            return go;
        }

        /// <summary>
        /// Sends OnDestroy but never OnDisable, which Unity calls first on enabled scripts.
        /// </summary>
        internal static void Destroy(GameObject go)
        {
            if (go == null || go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
            foreach (Component c in go.components.Where(c => c.awoken)) Send(c, "OnDestroy");
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject.destroyed || !routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait));
        }

        /// <summary>
        /// Any two enabled, overlapping colliders get OnTriggerEnter2D, unlike Unity, where one
        /// must be a trigger and a Rigidbody2D must be involved; OnTriggerStay2D and
        /// OnTriggerExit2D are never sent.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        /// <summary>
        /// A renderer counts as seen when its object's position lies in the view rectangle, not its
        /// bounds as in Unity; OnBecameInvisible is never sent.
        /// </summary>
        static void Visibility()
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector3 min = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            Vector3 max = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            foreach (Renderer r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>()).ToList())
            {
                Vector3 p = r.transform.position;
                bool inView = r.enabled && p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
                if (inView && !r.visible) SendAll(r.gameObject, "OnBecameVisible");
                r.visible = inView;
            }
        }
    }
}
