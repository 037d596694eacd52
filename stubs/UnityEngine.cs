// Stand-in for the Unity engine (UnityEngine), the host program that runs the game's scripts. It
// holds only the members the scripts call, on a small scene graph, and a Host class (not Unity's)
// for the host's own part: it lays scenes out through registered builders, presses nothing by
// itself, and steps the clock 0.02 s at a time, calling the scripts' messages, resuming their
// coroutines and sending trigger contacts between box colliders. Nothing is drawn. Setting a
// transform's parent keeps its localPosition; rotation turns nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Compares exactly, unlike Unity, whose == also counts two vectors that lie within a tiny
        /// distance of each other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;

        public override int GetHashCode() => (x, y, z).GetHashCode();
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

        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Object
    {
        /// <summary>Copies the object (or the component's object) with its children and components
        /// into the scene at the position, and wakes the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Copy();
            copy.transform.position = position;
            foreach (Component script in copy.GetComponentsInChildren(typeof(MonoBehaviour)))
            {
                Host.Call((MonoBehaviour)script, "Awake", null);
            }
            return original is Component component ? copy.GetComponent(component.GetType()) : copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public int layer;

        /// <summary>A new object joins the loaded scene as a root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.Objects().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects().Where(o => o.tag == tag).ToArray();

        public void SetActive(bool value)
        {
            // Only sets the flag, unlike Unity, which also sends OnDisable or OnEnable to the
            // object's scripts when the flag changes.
            activeSelf = value;
        }

        /// <summary>Adds the component and calls its Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                // Awake runs here even when the object is inactive, unlike Unity, which waits to
                // call Awake until the object first becomes active.
                Host.Call(script, "Awake", null);
            }
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>The components of the type on this object and its active descendants.</summary>
        public Component[] GetComponentsInChildren(Type type) =>
            Host.Active(new[] { this }).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(methodName, value, options, false);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            Deliver(methodName, null, options, true);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(methodName, value, options, true);
        }

        private void Deliver(string methodName, object value, SendMessageOptions options, bool upwards)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = upwards ? t.parent : null)
            {
                foreach (MonoBehaviour script in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    received |= Host.Call(script, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver");
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.components.AddRange(components.Skip(1).Select(c => c.CopyTo(copy)));
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string name => gameObject.name;

        public string tag => gameObject.tag;

        public Animation animation => (Animation)GetComponent(typeof(Animation));

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        /// <summary>The first component of the type on this object or an ancestor.</summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component found = t.GetComponent(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
            {
                script.started = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Unlike Unity, whose parent setter keeps the world position by changing
                // localPosition, this setter leaves localPosition unchanged, so the object moves
                // along with its new parent.
                if (parentTransform == null)
                {
                    Host.roots.Remove(gameObject);
                }
                else
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value == null)
                {
                    Host.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount => children.Count;

        /// <summary>The parent's position plus localPosition.</summary>
        public Vector3 position
        {
            // Only adds the offsets, unlike Unity, where the parents' rotation and scale also
            // shape the world position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Returns the direction unchanged, unlike Unity, which turns it by the transform's
        /// rotation.
        /// </summary>
        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; in Unity, changing enabled also calls OnEnable or OnDisable on the
        /// script.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, unlike Unity, where StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine);
        }

        public void StartCoroutine_Auto(IEnumerator routine)
        {
            Host.StartRoutine(this, routine);
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // Only sets a flag that nothing clears, unlike Unity, where Play starts the default
            // clip and isPlaying turns false once the clip ends.
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>A box centred on its object's position.</summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// Unlike Unity, the box is not scaled by the transform's scale and has no centre offset,
        /// so it always sits on the object's position.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(a[axis] - b[axis]) >= (size[axis] + other.size[axis]) / 2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>How far along the unit direction the ray enters the box; negative when it
        /// misses or starts inside.</summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Vector3 centre = transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = centre[axis] - size[axis] / 2 - origin[axis];
                float high = centre[axis] + size[axis] / 2 - origin[axis];
                if (direction[axis] == 0)
                {
                    if (low > 0 || high < 0)
                    {
                        return -1;
                    }
                    continue;
                }
                enter = Math.Max(enter, Math.Min(low / direction[axis], high / direction[axis]));
                exit = Math.Min(exit, Math.Max(low / direction[axis], high / direction[axis]));
            }
            return enter <= exit ? enter : -1;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active box whose layer is in the mask, within maxDistance, that
        /// the ray enters from outside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            Vector3 unit = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
            foreach (BoxCollider box in Host.Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                float entry = box.Entry(origin, unit);
                if (entry >= 0 && entry <= nearest)
                {
                    nearest = entry;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The level loads at the end of the host's step (a name with no builder logs an
        /// error and changes nothing).</summary>
        public static void LoadLevel(string name)
        {
            Host.pendingLevel = name;
        }

        public static void Quit()
        {
            Host.HasQuit = true;
        }
    }

    /// <summary>Kept in memory for the host's run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unlike Unity, which saves the values to disk so that they last beyond the run.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    /// <summary>Not part of Unity: the host's side. It registers a builder per scene name, steps
    /// the clock and runs the scripts as the engine would.</summary>
    public static class Host
    {
        private const float StepSeconds = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string pendingLevel;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        private static int steps;

        public static bool HasQuit { get; internal set; }

        private static double Time => steps * (double)StepSeconds;

        /// <summary>The builder lays the scene of that name out when the scene loads.</summary>
        public static void Register(string level, Action build)
        {
            builders[level] = build;
        }

        /// <summary>Takes the object out of the scene; it joins only as a copy (Instantiate).</summary>
        public static void MakePrefab(GameObject prefab)
        {
            roots.Remove(prefab);
        }

        /// <summary>Back to a fresh start: no scene, builders, saved prefs or time.</summary>
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            contacts.Clear();
            builders.Clear();
            PlayerPrefs.values.Clear();
            pendingLevel = null;
            steps = 0;
            HasQuit = false;
            Application.loadedLevelName = "";
        }

        /// <summary>The scene's active objects, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects() => Active(roots);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / StepSeconds); i++)
            {
                Step();
            }
        }

        /// <summary>One step: Start for new scripts, FixedUpdate, trigger contacts, the player's
        /// input if any, Update, due coroutines, then a pending level load, whose scripts start
        /// at once so that the scene is never seen unstarted.</summary>
        public static void Step(Action input = null)
        {
            steps++;
            StartNew();
            Scripts(true).ForEach(script => Call(script, "FixedUpdate", null));
            Touch();
            input?.Invoke();
            Scripts(true).ForEach(script => Call(script, "Update", null));
            foreach (Routine routine in routines.ToList())
            {
                if (routine.step < steps && routine.wakeAt <= Time + 1e-6 && (!routine.owner.gameObject.activeInHierarchy || !Advance(routine)))
                {
                    routines.Remove(routine);
                }
            }
            while (pendingLevel != null)
            {
                Load();
                StartNew();
            }
        }

        private static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Scripts(false)).Count > 0)
            {
                foreach (MonoBehaviour script in fresh)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
        }

        internal static IEnumerable<GameObject> Active(IEnumerable<GameObject> from)
        {
            foreach (GameObject o in from.Where(o => o.activeSelf).ToList())
            {
                yield return o;
                foreach (GameObject child in Active(o.transform.children.Select(t => t.gameObject)))
                {
                    yield return child;
                }
            }
        }

        internal static IEnumerable<BoxCollider> Boxes() => Objects().SelectMany(o => o.components.OfType<BoxCollider>());

        /// <summary>Calls the script's method of that name: one with no parameter ignores the
        /// value, one with a parameter takes it. A returned IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour script, string name, object value)
        {
            if (!methods.TryGetValue((script.GetType(), name), out MethodInfo[] found))
            {
                found = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).ToArray();
                methods[(script.GetType(), name)] = found;
            }
            MethodInfo method = value == null ? found.FirstOrDefault() : found.LastOrDefault();
            if (method == null)
            {
                return false;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            if (arguments != null && value == null)
            {
                Debug.LogError($"{script.GetType().Name}.{name} takes a value and the message has none");
            }
            else if (method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
            {
                StartRoutine(script, routine);
            }
            return true;
        }

        /// <summary>Runs the body at once up to its first yield.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            if (!Advance(routine))
            {
                routines.Remove(routine);
            }
        }

        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wakeAt = Time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routine.step = steps;
            return true;
        }

        private static List<MonoBehaviour> Scripts(bool started) =>
            Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled && s.started == started).ToList();

        /// <summary>Sends OnTriggerEnter to both sides of each pair of boxes that began to overlap.</summary>
        private static void Touch()
        {
            List<BoxCollider> boxes = Boxes().ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    if (a.Overlaps(b) && now.Add((a, b)) && !contacts.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    {
                        // Unlike Unity, neither box has to be a trigger or carry a Rigidbody for
                        // OnTriggerEnter to be sent.
                        a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            contacts = now;
        }

        private static void Load()
        {
            string level = pendingLevel;
            pendingLevel = null;
            if (!builders.TryGetValue(level, out Action build))
            {
                Debug.LogError($"level {level} is not in the build");
                return;
            }
            roots.Clear();
            routines.Clear();
            contacts.Clear();
            Application.loadedLevelName = level;
            build();
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public int step;
        }
    }
}
