// Stand-in for the Unity engine (a host program): the members the scripts use, a small player loop, and the console as the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool gone(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => gone(a) ? gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !gone(o);

        /// <summary>
        /// This destroys at once and only GameObjects, so a component throws InvalidCastException
        /// here; Unity destroys at the end of the frame and accepts components.
        /// </summary>
        public static void Destroy(Object o) => PlayerLoop.destroy((GameObject)o);
        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        /// <summary>
        /// This returns nothing, whereas Unity returns a Coroutine that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.run(new PlayerLoop.Routine { owner = this, body = routine });
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool keep;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            // Awake waits for the next step here, whereas Unity calls Awake inside AddComponent.
            if (component is MonoBehaviour behaviour) PlayerLoop.fresh.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here and there are no children to hide; Unity sends
            // both on a change.
            if (value != activeSelf) Debug.Log("[" + name + "] " + (value ? "shown" : "hidden"));
            activeSelf = value;
        }

        public void SendMessage(string methodName, object value = null)
        {
            var args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) received |= PlayerLoop.send(b, methodName, args);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeSelf);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeFieldAttribute : Attribute { }

    /// <summary>
    /// The player loop. One step is 0.02 s of game time times Time.timeScale: new behaviours get
    /// Awake, OnEnable and Start, then FixedUpdate, trigger messages, Update and coroutines run,
    /// then a scene asked for is loaded. Nothing runs after Application.Quit.
    /// </summary>
    public static class PlayerLoop
    {
        public const float stepTime = 0.02f;
        public static Action<int> buildScene;   // the host's scene builders
        public static bool ended;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();   // the keys pressed this step
        internal static int scene, steps;
        internal static int? nextScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; public int after; }

        static PlayerLoop() => readDevice();

        static bool alive(Component c) => !c.destroyed && c.gameObject.activeSelf;

        internal static List<T> live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static List<MonoBehaviour> awake() => live<MonoBehaviour>().Where(b => b.awake).ToList();

        public static void step()
        {
            if (ended) return;
            steps++;
            Time.deltaTime = stepTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var starting = fresh.Where(alive).ToList();
            fresh.RemoveAll(b => b.destroyed || starting.Contains(b));
            foreach (var b in starting)
            {
                if (alive(b)) { b.awake = true; send(b, "Awake"); }
                if (alive(b)) send(b, "OnEnable");
            }
            foreach (var b in starting) if (alive(b)) send(b, "Start");
            foreach (var b in awake()) if (alive(b)) send(b, "FixedUpdate");
            checkTriggers();
            foreach (var b in awake()) if (alive(b)) send(b, "Update");
            routines.RemoveAll(r => r.owner.destroyed);
            foreach (var r in routines.ToList()) if (alive(r.owner) && steps > r.after && Time.time >= r.until) resume(r);
            keysDown.Clear();
            if (nextScene is int n)
            {
                nextScene = null;
                foreach (var o in objects.ToList()) if (!o.keep) destroy(o);
                scene = n;
                buildScene(n);
            }
        }

        /* Calls a message by name, as Unity does; an exception is printed and the game goes on */
        internal static bool send(MonoBehaviour b, string message, params object[] args)
        {
            var methods = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == message);
            var method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (Exception e) { report(e); }
            return true;
        }

        static void report(Exception e)
        {
            e = (e as TargetInvocationException)?.InnerException ?? e;
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        internal static void run(Routine r)
        {
            routines.Add(r);
            resume(r);
        }

        static void resume(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.after = steps;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static void checkTriggers()
        {
            var boxes = live<BoxCollider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var t in boxes.Where(b => b.isTrigger))
                foreach (var o in boxes.Where(b => b.gameObject != t.gameObject && b.overlaps(t))) now.Add((t, o));
            foreach (var p in now) message(p.Item1, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p.Item2);
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) message(p.trigger, "OnTriggerExit", p.other);
            touching = now;
        }

        static void message(Collider trigger, string name, Collider other)
        {
            // Only the trigger's own object hears the message here, whereas Unity also tells the
            // other collider's object.
            foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.awake && alive(b)) send(b, name, other);
        }

        internal static void destroy(GameObject o)
        {
            // OnDisable is sent, but OnDestroy never is, unlike Unity.
            foreach (var b in o.components.OfType<MonoBehaviour>()) if (b.awake && alive(b)) send(b, "OnDisable");
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            objects.Remove(o);
        }

        internal static void quit()
        {
            Debug.Log("Quit");
            foreach (var b in awake()) send(b, "OnApplicationQuit");
            ended = true;
        }

        /* For tests: destroys everything, clears PlayerPrefs and reads the device again */
        public static void reset()
        {
            foreach (var o in objects.ToList()) destroy(o);
            fresh.Clear();
            routines.Clear();
            touching.Clear();
            keysDown.Clear();
            PlayerPrefs.clear();
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            nextScene = null;
            scene = 0;
            ended = false;
            readDevice();
        }

        /* The device: OFFLINE=1 takes the network away; DEVICE_COUNTRY is its country, and location is enabled only when that is set */
        static void readDevice()
        {
            Application.internetReachability = Environment.GetEnvironmentVariable("OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            var country = Environment.GetEnvironmentVariable("DEVICE_COUNTRY");
            Input.location = new LocationService { country = country, isEnabledByUser = country != null };
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Mathf
    {
        /// <summary>
        /// For negative t, % keeps the sign here, so PingPong(-1, 2) gives -1 where Unity gives 1.
        /// </summary>
        public static float PingPong(float t, float length) => length - Math.Abs(t % (length * 2) - length);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        /// <summary>
        /// max is never returned and there is no int overload here; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        static Quaternion axis(float degrees, float ax, float ay, float az)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
        }

        public static Quaternion Euler(float x, float y, float z) => axis(y, 0, 1, 0) * axis(x, 1, 0, 0) * axis(z, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        static float dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static bool operator ==(Quaternion a, Quaternion b) => dot(a, b) > 0.999999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        /* Turns from towards to by at most maxDegreesDelta, along the shorter arc */
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float d = dot(from, to), half = (float)Math.Acos(Math.Min(Math.Abs(d), 1)), angle = half * 360 / (float)Math.PI;
            if (angle <= maxDegreesDelta) return to;
            float t = maxDegreesDelta / angle, s = (float)Math.Sin(half);
            float a = (float)Math.Sin((1 - t) * half) / s, b = (float)Math.Sin(t * half) / s * (d < 0 ? -1 : 1);
            return new Quaternion(from.x * a + to.x * b, from.y * a + to.y * b, from.z * a + to.z * b, from.w * a + to.w * b);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
        /// <summary>
        /// This prints plain numbers, such as "RGBA(1, 0, 0, 1)", where Unity prints three
        /// decimals, "RGBA(1.000, 0.000, 0.000, 1.000)".
        /// </summary>
        public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// Only these two keys exist here, so parsing any other key name fails.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public void Play() => Debug.Log("[" + name + "] plays " + clip?.name + " at volume " + volume);
        public void PlayOneShot(AudioClip clip) => Debug.Log("[" + name + "] plays " + clip?.name + " once at volume " + volume);
    }

    public class Material
    {
        internal string owner;
        Color current;
        public Color color { get => current; set { current = value; Debug.Log("[" + owner + "] color " + value); } }
    }

    public class Renderer : Component
    {
        Material own;
        public Material material => own ??= new Material { owner = name };
    }

    public class MeshRenderer : Renderer { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// An axis-aligned box at the transform's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
        internal bool overlaps(BoxCollider o) => Enumerable.Range(0, 3).All(i => min[i] < o.max[i] && o.min[i] < max[i]);
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /* The nearest box that the segment enters; a box holding the start is not hit */
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var box in PlayerLoop.live<BoxCollider>())
            {
                float enter = float.MinValue, leave = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float d = end[i] - start[i], t1 = (box.min[i] - start[i]) / d, t2 = (box.max[i] - start[i]) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= 1 && enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// Kept in memory, and in the file named by PLAYERPREFS when it is set.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS");
        static Dictionary<string, int> values = file != null && File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        /// <summary>
        /// Each change is written to the file at once, whereas Unity writes on Save or on quitting;
        /// only ints are kept here, while Unity also stores floats and strings.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; save(); }
        public static void DeleteKey(string key) { values.Remove(key); save(); }
        internal static void clear() => values.Clear();
        static void save() { if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => PlayerLoop.quit();
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude, altitude, horizontalAccuracy;
        public double timestamp;
    }

    public class LocationService
    {
        public string country;   // where the device is, as the activity's getCountry finds it
        public bool isEnabledByUser;
        public LocationServiceStatus status;
        public LocationInfo lastData;
        /// <summary>
        /// Start goes straight to Running here, whereas Unity passes through Initializing first.
        /// </summary>
        public void Start() { if (status == LocationServiceStatus.Stopped) status = LocationServiceStatus.Running; }
        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public static class Input
    {
        public static LocationService location;
    }

    /// <summary>
    /// The Android activity: getCountry sends the device's country back to the named object.
    /// </summary>
    public class AndroidJavaClass
    {
        string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + className + "." + methodName);
            // Any other method only prints here, and no Java code runs.
            if (methodName == "getCountry") GameObject.Find((string)args[0])?.SendMessage("CallTermsAndCondition", Input.location.country);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;
        public string text { get => value; set { this.value = value; Debug.Log("[" + name + "] " + value); } }
    }

    public class Image : Component
    {
        Sprite current;
        public Sprite sprite { get => current; set { current = value; Debug.Log("[" + name + "] sprite " + value?.name); } }
    }

    public class Button : Component
    {
        bool state = true;
        public bool interactable { get => state; set { state = value; Debug.Log("[" + name + "] interactable " + value); } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("LoadScene " + sceneBuildIndex);
            PlayerLoop.nextScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = PlayerLoop.scene };
    }
}
