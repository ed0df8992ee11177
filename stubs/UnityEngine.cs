//Stand-in for the Unity engine: only the members that the scripts, the example and the tests call.
//Engine is its player loop; the host builds the scenes through Engine.Build and runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static System.Action<string> Build;
        public static int frameCount;
        public static bool quit;
        static string pending;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;

            //runs on to the next yield
            public bool Step()
            {
                if (!steps.MoveNext())
                    return false;
                wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
                return true;
            }
        }

        //destroys the old scene and has the host build the new one
        public static void Load(string scene)
        {
            foreach (GameObject o in objects.ToArray())
            {
                if (!o.destroyed)
                    Object.Destroy(o);
            }
            routines.Clear();
            quit = false;
            Build(scene);
        }
        public static void LoadLevel(string scene)
        {
            pending = scene;
        }
        static Component[] Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();
        }
        public static void Frame()
        {
            frameCount++;
            foreach (Component c in Live())
            {
                // No Awake message is ever sent here, while Unity calls Awake on each script
                // before its OnEnable and Start.
                if (!c.started && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    c.Send("Start");
                }
            }
            foreach (Component c in Live())
            {
                if (c.gameObject.activeInHierarchy)
                    c.Send("Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                r.wait -= Time.deltaTime;
                if (!r.owner.gameObject.activeInHierarchy || (r.wait <= 0 && !r.Step()))
                    routines.Remove(r);
            }
            keys.Clear();
            if (pending != null)
            {
                string scene = pending;
                pending = null;
                Load(scene);
            }
        }
        public static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (r.Step())
                routines.Add(r);
        }
    }

    public class Object
    {
        /// <summary>
        /// Destruction here is immediate, messages included; Unity's Object.Destroy takes effect
        /// only after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject o)
        {
            foreach (Transform child in o.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in o.components)
            {
                if (o.activeInHierarchy)
                    c.Send("OnDisable");
                c.Send("OnDestroy");
            }
            o.destroyed = true;
            o.transform.SetParent(null, false);
            Engine.objects.Remove(o);
        }
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            copy.activeSelf = original.gameObject.activeSelf;
            // Only the object's own components are copied, not its children as Unity's Instantiate
            // does.
            foreach (Component c in original.gameObject.components)
            {
                copy.Attach(c.Clone());
            }
            return copy.GetComponent<T>();
        }
        public static T FindObjectOfType<T>() where T : class
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        //a RectTransform among the types takes the Transform's place
        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (System.Type t in types.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)System.Activator.CreateInstance(t));
            }
        }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Matches the plain name only; Unity's GameObject.Find also takes a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }
        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                c.Send("OnEnable");
            return c;
        }
        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            // Messages go only to this object's components, and OnEnable goes out even under an
            // inactive parent; Unity notifies the whole hierarchy, and only when activeInHierarchy
            // changes.
            foreach (Component c in components.ToArray())
            {
                c.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }
        public string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
        //calls a script's message such as Start or OnEnable, where it has one
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
        internal virtual Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        List<Transform> children = new List<Transform>();

        /// <summary>
        /// worldPositionStays is ignored and position is a plain field, so a child never moves with
        /// its parent as it would in Unity.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
        //a copy, so that children can be destroyed while iterating
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
        internal override Component Clone()
        {
            Transform t = (Transform)base.Clone();
            t.parent = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMax, offsetMin, anchorMin, anchorMax, sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public class Sprite : Object
    {
        public string name;
    }

    public class Texture2D : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public float orthographicSize;
        /// <summary>
        /// Any active camera qualifies here; Unity's Camera.main takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AudioSource : Component
    {
        public bool loop;
        bool playing;
        int playedFrame;

        //a one-shot has finished by the next frame
        public bool isPlaying { get { return playing && (loop || playedFrame == Engine.frameCount); } }
        public void Play()
        {
            playing = true;
            playedFrame = Engine.frameCount;
            Debug.Log("play " + name);
        }
        public void Stop()
        {
            playing = false;
        }
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
        static Dictionary<string, int> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            // Nothing but Save writes the file, not even quitting, whereas Unity also saves
            // PlayerPrefs when the application quits.
            prefs[key] = value;
        }
        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static NetworkReachability? reachability;

        public static string persistentDataPath = Path.GetFullPath("data");
        //the machine's network state, unless set
        public static NetworkReachability internetReachability
        {
            get
            {
                return reachability ?? (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Resources
    {
        //Resources/<path>.png shipped beside the program, or null
        public static T Load<T>(string path) where T : Sprite, new()
        {
            // The sprite is named after the whole path, such as 2D/items/dress/1, where Unity
            // names it after the file alone, here 1.
            return File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, not the device's as in Unity, so Utils.getX(125) gives 125 * 800 / 800 =
        /// 125.
        /// </summary>
        public static int width = 800;
        public static int height = 1280;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 1/30 s here, while Unity measures each frame's real time.
        /// </summary>
        public static float deltaTime = 1 / 30f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;

        //a copy's listeners are its own
        internal override Component Clone()
        {
            Button b = (Button)base.Clone();
            b.onClick = new Events.UnityEvent();
            return b;
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Scrollbar : Component
    {
        float scroll;
        public float value
        {
            get { return scroll; }
            set { scroll = System.Math.Clamp(value, 0, 1); }
        }
    }
}
