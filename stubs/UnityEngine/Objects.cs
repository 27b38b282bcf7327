// Stand-in for the Unity engine's objects and components (UnityEngine): the members src/ calls, behaving as
// the engine does where the game depends on it. Nothing is drawn; Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only game objects can be copied here, whereas Unity's Instantiate takes any Object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Activate(clone);
            return clone;
        }

        /// <summary>
        /// With no delay the object goes at once, whereas Unity destroys it after the current
        /// Update loop; only game objects are accepted, whereas Unity also destroys components.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            GameObject go = (GameObject)obj;
            if (t > 0)
                Engine.later.Add((go, Time.time + t));
            else
                Engine.Destroy(go);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Activate(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Enable(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null here, whereas Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Positions are world positions; moving a transform moves its children by as much.</summary>
    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => _position;
            set
            {
                Vector3 delta = value - _position;
                _position = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Moves in world space and ignores rotation, whereas Unity's Translate defaults to the
        /// transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        internal bool visible;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component { }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3(0, 0, 0));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The bounds ignore the collider's offset and the transform's rotation and scale, all of
        /// which Unity's bounds include.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0));
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        /// <summary>
        /// Triggers are only recorded, and never consumed or played, unlike in Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(transform.position.x + (p.x / Screen.width * 2 - 1) * halfWidth,
                transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize, transform.position.z + p.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>The clips played so far, by name, for the host to read.</summary>
        public static List<string> played = new List<string>();

        /// <summary>
        /// Plays nothing; only the clip's name is recorded.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) throw new System.ArgumentNullException(nameof(clip));
            played.Add(clip.name);
        }
    }

    public static class Resources
    {
        /// <summary>Filled by the host, as the Resources folders of a build would be.</summary>
        public static Dictionary<string, Object> table = new Dictionary<string, Object>();
        public static Object Load(string path) => table.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Application
    {
        /// <summary>Carried out at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pending = name;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 900 by 500, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 900, height = 500;
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        internal static bool touched;
        /// <summary>
        /// Any button reads as the touch, since the argument is ignored; Unity tells the buttons
        /// apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => touched;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
