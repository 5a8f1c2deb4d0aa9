// A plain stand-in for the Unity engine: what src/ calls and the engine's part that example/ drives.
// No physics, rendering or assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new();
    public static Vector2 up => new(0, 1);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new();
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z, f = maxDistanceDelta / (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        return f >= 1 ? target : new(current.x + dx * f, current.y + dy * f, current.z + dz * f);
    }
}

public struct Quaternion { public static Quaternion identity => new(); }

public class Object {
    public string name;
    /// <summary>
    /// The rotation argument is ignored here, while Unity applies it to the clone.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = new GameObject(original.name) { tag = original.tag };
        clone.components = original.components.Select(c => c.Copy(clone)).ToList();
        clone.transform.position = position;
        return clone;
    }
    /// <summary>
    /// Only a GameObject is handled, and it leaves the scene at once. In Unity, Destroy also
    /// accepts components and takes effect after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) { if (obj is GameObject g) { g.destroyed = true; Engine.scene.Remove(g); } }
}

public class GameObject : Object {
    public string tag;
    public bool activeSelf = true;
    internal bool destroyed; internal List<Component> components = new();
    public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.scene.Add(this); }
    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(g => g.activeSelf && g.tag == tag);
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Copy(GameObject owner) { var c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
}

public class Transform : Component { public Vector3 position, localScale; }
public class Behaviour : Component { }
public class MonoBehaviour : Behaviour { internal bool started; public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine); }
public class Renderer : Component { public Material material = new(); }
public class Material { Dictionary<string, Vector2> offsets = new();
    public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
    public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
}
public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collider2D : Component { }
public class Collision2D { public GameObject gameObject; }
public class Camera : Component { public static Camera main; public float orthographicSize; }
public static class Screen { public static int width = 800, height = 600; }
/// <summary>
/// This is fixed at 0.02, while in Unity it is the measured duration of the last frame.
/// </summary>
public static class Time { public static float deltaTime => 0.02F; }
public enum KeyCode { Space }

public static class Input { public static KeyCode? keyDown, keyUp; public static bool mouseDown; // set by the host for one frame
    public static bool GetKeyDown(KeyCode key) => keyDown == key;
    public static bool GetKeyUp(KeyCode key) => keyUp == key;
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Random { static System.Random random = new(); public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min); }
public static class PlayerPrefs { static Dictionary<string, int> ints = new();
    /// <summary>
    /// Values live only in memory for the process, while Unity's PlayerPrefs persist between runs.
    /// </summary>
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}
/// <summary>
/// Only a flag is set, which Example.Main checks. Unity closes the player.
/// </summary>
public static class Application { public static bool quitRequested; public static void Quit() => quitRequested = true; }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public class WaitForEndOfFrame { }

// The engine's part, driven by the host.
public static class Engine {
    public static List<GameObject> scene = new();
    static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
    static Action builder; static double now;
    internal static bool loading;

    public static void Load(Action sceneBuilder) { builder = sceneBuilder; loading = false; scene.Clear(); routines.Clear(); builder(); }
    public static void Frame()
    {
        now += Time.deltaTime;
        var behaviours = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        foreach (var b in behaviours.Where(b => !b.gameObject.destroyed)) Call(b, "Update");
        foreach (var r in routines.Where(r => r.at <= now).ToList()) { routines.Remove(r); Step(r.owner, r.routine); }
        Input.keyDown = Input.keyUp = null; Input.mouseDown = false;
        if (loading) Load(builder);
    }

    // Runs a coroutine to its next yield; a destroyed object's coroutines end.
    internal static void Step(MonoBehaviour owner, IEnumerator routine) { if (!owner.gameObject.destroyed && routine.MoveNext()) routines.Add((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : 0))); }

    // A message by name to each of the object's components, private handlers included.
    public static void Send(GameObject target, string message, object argument) { foreach (var c in target.components.ToList()) Call(c, message, argument); }
    static void Call(Component c, string method, params object[] arguments) => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, arguments);
}
