// Stand-in for the Unity engine, not Unity's code: only the members that the scripts and the host
// call. No physics and no renderer: the host says who enters a trigger; GUI boxes are printed.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    // Destroyed objects get no more messages, their coroutines stop and Find no longer sees them.
    public static void Destroy(Object obj) {
        obj.destroyed = true;
        if (obj is GameObject g) { GameObject.all.Remove(g); g.components.ForEach(c => c.destroyed = true); }
    }
}

public class GameObject : Object {
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeSelf);

    public void SendMessage(string methodName, object value = null) {
        foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
}

public class Collider : Component { }

public class MonoBehaviour : Component {
    internal bool started;

    // Calls a message method, private ones too.
    internal void Send(string message, object value = null) {
        var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (!destroyed && m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }

    // Runs to the first yield at once; the frame loop resumes it.
    public Coroutine StartCoroutine(IEnumerator routine) {
        var c = new Coroutine { owner = this, routine = routine };
        Engine.coroutines.Add(c);
        c.Step();
        return c;
    }
}

public class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float wait;

    internal void Step() {
        if (routine.MoveNext()) wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        else Engine.coroutines.Remove(this);
    }
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// Stand-in only: the frame loop that the host and the tests drive.
public static class Engine {
    internal static List<Coroutine> coroutines = new();

    // One frame: Start once, Update, the coroutines that were waiting (on scaled time), OnGUI.
    public static void Frame(float seconds) {
        var scaled = seconds * Time.timeScale;
        var waiting = coroutines.ToArray();
        var scripts = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
        foreach (var s in scripts) if (!s.started) { s.started = true; s.Send("Start"); }
        foreach (var s in scripts) s.Send("Update");
        foreach (var c in waiting) if (!c.owner.destroyed && (c.wait -= scaled) <= 0) c.Step();
        foreach (var s in scripts) s.Send("OnGUI");
        coroutines.RemoveAll(c => c.owner.destroyed);
    }
}

public static class Time {
    public static float timeScale = 1;
}

public record struct Vector3(float x, float y, float z) {
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
}

public enum Space { World, Self }

public class SerializeField : System.Attribute { }

public class Transform : Component {
    public Vector3 position;
    public N.Quaternion rotation = N.Quaternion.Identity;

    public Vector3 TransformPoint(Vector3 offset) => position + (Vector3)N.Vector3.Transform(offset, rotation);

    // Turns +Z toward the target, keeping world up; a target at the same place leaves the rotation.
    public void LookAt(Transform target) {
        var back = (N.Vector3)position - target.position;
        if (back != default) rotation = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(default, back, N.Vector3.UnitY));
    }
}

public static class Debug {
    public static void LogWarning(object message, Object context) => System.Console.WriteLine("Warning: " + message);
}

// Int values kept in a file in the working directory, so they survive a restart.
public static class PlayerPrefs {
    const string file = "PlayerPrefs.txt";

    static Dictionary<string, int> Load() => File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

    public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Application {
    public static bool quit; // stand-in only: the host ends its run when set
    public static void Quit() { quit = true; System.Console.WriteLine("Application.Quit"); }
}

public static class Screen {
    public static int width = 800;
}

public record struct Rect(float x, float y, float width, float height);

public class GUIStyle {
    public int fontSize;
}

public class GUISkin {
    Dictionary<string, GUIStyle> styles = new();
    public GUIStyle GetStyle(string name) => styles.TryGetValue(name, out var s) ? s : styles[name] = new();
}

public static class GUI {
    public static GUISkin skin = new();
    public static void Box(Rect position, string text) =>
        System.Console.WriteLine($"Box {position} font {skin.GetStyle("Box").fontSize}: {text}");
}
