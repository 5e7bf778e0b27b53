// Stand-in for the Unity engine: not Unity's code, only the members that the scripts and the host
// call, written from those callers. No physics and no renderer: the host says who enters a trigger,
// and GUI boxes come out as lines on standard output.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Destroyed objects get no more messages, their coroutines stop and Find no longer sees them.
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g) { GameObject.all.Remove(g); g.components.ForEach(c => c.destroyed = true); }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeSelf);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls a message method, private ones too, as the engine does.
        internal void Send(string message, object value = null)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!destroyed && m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        // Runs to the first yield at once; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;

        internal void Step()
        {
            if (routine.MoveNext()) wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            else Engine.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Stand-in only: the frame loop that the host and the tests drive.
    public static class Engine
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        // One frame of the given length: Start once, Update, coroutines on scaled time, then OnGUI.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var waiting = coroutines.ToArray();
            var scripts = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var s in scripts) if (!s.started) { s.started = true; s.Send("Start"); }
            foreach (var s in scripts) s.Send("Update");
            foreach (var c in waiting) if (!c.owner.destroyed && (c.wait -= Time.deltaTime) <= 0) c.Step();
            foreach (var s in scripts) s.Send("OnGUI");
            coroutines.RemoveAll(c => c.owner.destroyed);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => N.Quaternion.Identity;
        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    }

    public enum Space { World, Self }

    public class SerializeField : System.Attribute { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 TransformPoint(Vector3 offset) => position + (Vector3)N.Vector3.Transform(offset, rotation);

        // Turns +Z toward the target, keeping world up.
        public void LookAt(Transform target)
        {
            var forward = (N.Vector3)target.position - position;
            rotation = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward, N.Vector3.UnitY));
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message, Object context) => System.Console.WriteLine("Warning: " + message);
    }

    // Int values kept in a small file in the working directory, so they survive a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        // Stand-in only: the host ends its run when this is set.
        public static bool quit;
        public static void Quit() { quit = true; System.Console.WriteLine("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width = 800;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string name) => styles.TryGetValue(name, out var s) ? s : styles[name] = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static void Box(Rect position, string text) =>
            System.Console.WriteLine($"Box {position} font {skin.GetStyle("Box").fontSize}: {text}");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        // Stand-in's form of the loaded event: the host lays the new scene out here.
        public static event System.Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // The current scene's objects are destroyed at once; the named scene becomes the active one.
        public static void LoadScene(string sceneName)
        {
            foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
