// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI): only what the
// game's scripts call, with no rendering, sound or device behind it. Host does Unity's own part:
// it loads the objects that a scene builds, runs their life cycle and the frame loop, and sets the
// mouse.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject( string name )
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Deactivating calls no OnDisable in this stub, unlike Unity, which calls it on the
        /// object's enabled scripts.
        /// </summary>
        public void SetActive( bool value )
        {
            if( active == value ) {
                return;
            }
            active = value;
            if( value && Host.loaded ) {
                Host.Enable(Tree(this));
            }
        }

        static IEnumerable<GameObject> Tree( GameObject gameObject )
        {
            return new[] { gameObject }.Concat(gameObject.transform.children.SelectMany(child => Tree(child.gameObject)));
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine( IEnumerator routine )
        {
            Host.Run(this, null, routine);
        }

        /// <summary>
        /// Finds the method by name, private ones too, so that StopCoroutine can stop it by the same name.
        /// </summary>
        public void StartCoroutine( string methodName, object value = null )
        {
            object[] arguments = value == null ? new object[0] : new[] { value };
            Host.Run(this, methodName, (IEnumerator)Host.Call(this, methodName, arguments));
        }

        public void StopCoroutine( string methodName )
        {
            Host.Stop(this, methodName);
        }

        public void Invoke( string methodName, float time )
        {
            Host.Run(this, "Invoke " + methodName, InvokeLater(methodName, time));
        }

        public void CancelInvoke( string methodName )
        {
            Host.Stop(this, "Invoke " + methodName);
        }

        IEnumerator InvokeLater( string methodName, float time )
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, methodName, new object[0]);
        }
    }

    /// <summary>
    /// Children are walked over a copy, so a child moved out during the loop does not disturb it.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Adds only the parent's position here, ignoring its rotation and scale, which Unity's
        /// world position applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// worldPositionStays is ignored in this stub: localPosition is kept, so the world position
        /// changes, unlike Unity with true.
        /// </summary>
        public void SetParent( Transform parent, bool worldPositionStays )
        {
            if( parentTransform != null ) {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if( parent != null ) {
                parent.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds( float seconds )
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Unity's part: the scene's objects, their life cycle, the frame loop and the coroutines.
    /// </summary>
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wakeAt;
            public bool stopped;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loaded;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
        static double now;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>
        /// Runs Awake on every component of the active objects that the scene built, then OnEnable.
        /// </summary>
        public static void Load()
        {
            loaded = true;
            Enable(objects.ToList());
        }

        public static void Unload()
        {
            foreach( Component component in objects.SelectMany(o => o.GetComponents<Component>()).Where(c => c.awoken) ) {
                Call(component, "OnDestroy", new object[0]);
            }
            objects.Clear();
            routines.Clear();
            RenderSettings.skybox = null;
            loaded = false;
        }

        /// <summary>
        /// One frame: Start where it has not run, Update, then the coroutines that were due.
        /// </summary>
        public static void Frame()
        {
            now += Time.deltaTime;
            List<Routine> due = routines.ToList();
            List<Behaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Behaviour>()).ToList();
            foreach( Behaviour behaviour in live.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy) ) {
                behaviour.started = true;
                Call(behaviour, "Start", new object[0]);
            }
            foreach( Behaviour behaviour in live.Where(b => b.enabled && b.gameObject.activeInHierarchy) ) {
                Call(behaviour, "Update", new object[0]);
            }
            foreach( Routine routine in due ) {
                Step(routine);
            }
            Input.down = Input.up = false;
        }

        public static void Wait( float seconds )
        {
            for( double end = now + seconds - 1e-6; now < end; ) {
                Frame();
            }
        }

        /// <summary>
        /// Sets the mouse for the next frame: where it is, and whether its button goes down or up.
        /// </summary>
        public static void Mouse( Vector3 position, bool down, bool up )
        {
            Input.mousePosition = position;
            Input.down = down;
            Input.up = up;
        }

        internal static void Enable( IEnumerable<GameObject> gameObjects )
        {
            List<Component> components = gameObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).ToList();
            foreach( Component component in components.Where(c => !c.awoken && c.gameObject.activeInHierarchy) ) {
                component.awoken = true;
                Call(component, "Awake", new object[0]);
            }
            foreach( Component component in components.Where(c => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) ) {
                Call(component, "OnEnable", new object[0]);
            }
        }

        /// <summary>
        /// Runs a coroutine to its first yield at once. A null owner's coroutine (a tween) runs until
        /// the scene unloads.
        /// </summary>
        internal static void Run( MonoBehaviour owner, string name, IEnumerator body )
        {
            Routine routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void Stop( MonoBehaviour owner, string name )
        {
            foreach( Routine routine in routines.Where(r => r.owner == owner && r.name == name).ToList() ) {
                routine.stopped = true;
                routines.Remove(routine);
            }
        }

        static void Step( Routine routine )
        {
            if( routine.stopped || now < routine.wakeAt ) {
                return;
            }
            if( (routine.owner != null && !routine.owner.gameObject.activeInHierarchy) || !routine.body.MoveNext() ) {
                routine.stopped = true;
                routines.Remove(routine);
            } else if( routine.body.Current is WaitForSeconds wait ) {
                routine.wakeAt = now + wait.seconds - 1e-6;
            }
        }

        internal static object Call( Component component, string methodName, object[] arguments )
        {
            (System.Type, string, int) key = (component.GetType(), methodName, arguments.Length);
            if( !methods.TryGetValue(key, out MethodInfo method) ) {
                method = methods[key] = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
            }
            return method == null ? null : method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 s per frame here, where Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime = 1f / 30f;
    }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition;

        /// <summary>
        /// The button number is ignored in this stub, unlike Unity, which reports each mouse button
        /// separately.
        /// </summary>
        public static bool GetMouseButtonDown( int button ) { return down; }

        public static bool GetMouseButtonUp( int button ) { return up; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState( int seed ) { random = new System.Random(seed); }

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range( float min, float max ) { return min + (max - min) * random.Next(0, 1000001) / 1000000f; }

        /// <summary>
        /// The upper end excluded.
        /// </summary>
        public static int Range( int min, int max ) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs( float value ) { return System.Math.Abs(value); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2( float x, float y ) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3( float x, float y, float z = 0f ) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *( Vector3 a, float d ) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static implicit operator Vector3( Vector2 v ) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2( Vector3 v ) { return new Vector2(v.x, v.y); }

        public static float Distance( Vector3 a, Vector3 b ) { return (a - b).magnitude; }

        public static Vector3 MoveTowards( Vector3 current, Vector3 target, float maxDistanceDelta )
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        /// <summary>
        /// Prints only x and y here; Unity's Vector3.ToString includes z.
        /// </summary>
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;

        public Color( float r, float g, float b, float a = 1f ) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    /// <summary>
    /// Kept in memory for the whole run of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt( string key, int defaultValue = 0 ) { return values.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt( string key, int value ) { values[key] = value; }

        /// <summary>
        /// Does nothing in this stub, while Unity writes the stored values to disk.
        /// </summary>
        public static void Save() { }

        public static void DeleteAll() { values.Clear(); }
    }

    public class HideInInspector : System.Attribute { }

    public class Sprite : Object { }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour { }

    public class Camera : Behaviour { }

    /// <summary>
    /// Remembers the last trigger and the integers, for the screen to show.
    /// </summary>
    public class Animator : Behaviour
    {
        public string trigger;
        public readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetTrigger( string name ) { trigger = name; }

        public void SetInteger( string name, int value ) { integers[name] = value; }
    }

    /// <summary>
    /// Plays on awake: it plays whenever its object is activated.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        void OnEnable() { Play(); }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener( UnityAction call ) { listeners.Add(call); }

        public void RemoveListener( UnityAction call ) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach( UnityAction call in listeners.ToList() ) {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
