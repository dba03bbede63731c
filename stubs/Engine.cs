// Plain stand-in for the Unity engine, which is not available here and which no registry serves.
// It holds only the members that this project's scripts, example and tests call, written from those
// callers: objects and their components, a frame that calls the scripts' messages, coroutines,
// Invoke, scenes, PlayerPrefs, and input that the host sets. It draws nothing and solves no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A copy named "NAME(Clone)" with new components of the same types.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            foreach (Component part in source.components)
            {
                copy.AddComponent(part.GetType());
            }
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.destroyed.Add(obj);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the frame resumes it from there.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.time + time });
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // AddComponent calls neither Awake nor OnEnable in this stub, unlike Unity, which
            // calls both at once on an active object; the first Engine.Frame is the first call the
            // new script gets.
            var part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        /// <summary>Calls the method, private or public, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Sees active objects only.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Setting a parent's position does not move its children in this stub, unlike Unity, where
        /// a child's world position follows its parent.
        /// </summary>
        public Vector3 position { get; set; }
        /// <summary>No rotation is kept here, so up is always the world's up.</summary>
        public Vector3 up => new Vector3(0, 1, 0);
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        /// <summary>
        /// worldPositionStays is ignored in this stub and the position never changes, unlike Unity,
        /// where false keeps the local position and so moves the object with its new parent.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true for good once Play is called in this stub, unlike Unity, where it
        /// turns false when the clip ends or when there is no clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public float speed { get; set; } = 1;
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
    }

    public class Collider2D : Component
    {
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        /// <summary>Screen points and world points are one to one here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>Moves at most maxDistanceDelta toward target, never past it.</summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x;
            float dy = target.y - current.y;
            float distance = MathF.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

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

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    /// <summary>Nothing is drawn here, so no rotation is kept.</summary>
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => identity;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>The length of the current frame.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Quit only sets a flag in this stub and the caller's code runs on, unlike a player built
        /// with Unity, which closes the application.
        /// </summary>
        public static void Quit() => Engine.HasQuit = true;
    }

    /// <summary>Keeps its values in a file, so they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameScripts", "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Each SetInt writes the file at once in this stub, unlike Unity, which keeps changes
            // in memory until PlayerPrefs.Save or quit.
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Touches, orientation and pointer are set by the host.</summary>
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static DeviceOrientation deviceOrientation { get; set; }
        public static Vector3 mousePosition { get; set; }
    }

    /// <summary>The host's side: the scene's objects, the frame, and what the game asked of the engine.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double time;
        static int frame;

        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>Each build index that SceneManager.LoadScene was given, in order.</summary>
        public static List<int> ScenesLoaded { get; } = new List<int>();
        public static bool HasQuit { get; internal set; }

        /// <summary>A fresh run: no objects, no time gone, no input; PlayerPrefs stay.</summary>
        public static void Reset()
        {
            Unload();
            time = 0;
            frame = 0;
            ScenesLoaded.Clear();
            HasQuit = false;
            SceneManager.active = new Scene();
            Input.touches = new Touch[0];
            Input.deviceOrientation = DeviceOrientation.Unknown;
            Input.mousePosition = new Vector3();
        }

        internal static void Unload()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            routines.Clear();
        }

        /// <summary>
        /// Start for each script not yet started, then FixedUpdate and Update, resumes coroutines
        /// whose wait has run out, runs due Invoke calls, then carries out the frame's destroys.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                if (Alive(script))
                {
                    Invoke(script, "Start", null);
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s.started && Alive(s)))
                {
                    Invoke(script, message, null);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                routines.Remove(routine);
                if (!Alive(routine.owner))
                {
                    continue;
                }
                if (routine.frame == frame || routine.wake > time + 1e-6)
                {
                    routines.Add(routine);
                    continue;
                }
                Step(routine);
            }
            foreach (Call call in invokes.Where(c => c.due <= time + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (Alive(call.owner))
                {
                    Invoke(call.owner, call.method, null);
                }
            }
            foreach (Object obj in destroyed.ToList())
            {
                if (obj is GameObject gone)
                {
                    objects.Remove(gone);
                    gone.transform.SetParent(null, false);
                }
                else if (obj is Component part)
                {
                    part.gameObject.components.Remove(part);
                }
            }
            destroyed.Clear();
        }

        internal static void Step(Routine routine)
        {
            bool going = false;
            try
            {
                going = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
            if (going)
            {
                routine.frame = frame;
                // Any yielded value other than WaitForSeconds, such as a WaitUntil, waits only one
                // frame in this stub, unlike Unity, which waits on that value's own condition.
                routine.wake = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        static bool Alive(MonoBehaviour script) => script.gameObject.activeSelf && script.gameObject.components.Contains(script) && objects.Contains(script.gameObject);

        /// <summary>Calls the message on each script of the object; false when none has it.</summary>
        public static bool Send(GameObject target, string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                received |= Invoke(script, methodName, value);
            }
            return received;
        }

        static bool Invoke(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception is logged and the frame goes on.
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Unloads the objects of the scene before and makes the index the active one.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The old scene's objects, routines and Invoke calls are dropped at once in this stub,
            // unlike Unity, where LoadScene finishes in the next frame and the caller's frame runs
            // on the old scene.
            Engine.Unload();
            active = new Scene { buildIndex = sceneBuildIndex };
            Engine.ScenesLoaded.Add(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class InputField : Component
    {
        public string text { get; set; } = "";
    }

    public class Image : Component
    {
    }
}
