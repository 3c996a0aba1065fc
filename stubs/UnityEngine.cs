// Stand-in for the Unity engine (namespace UnityEngine), not rebuilt: the objects, components and maths
// that the game's scripts call, written from their callers. Host.cs holds the frame loop and the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;

    public static void Destroy(Object obj) { Host.Destroy(obj); }
    public static GameObject Instantiate(GameObject original) { return Host.Instantiate(original); }
    public static T[] FindObjectsOfType<T>() where T : Component { return Host.Components<T>().ToArray(); }
}

public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public GameObject gameObject { get { return this; } }
    public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

    public GameObject(string name) {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Host.objects.Add(this);
    }

    public void SetActive(bool value) { activeSelf = value; }
    public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

    public T AddComponent<T>() where T : Component, new() {
        T component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour) Host.Register(behaviour);
        return component;
    }

    // Active objects only, as in Unity
    public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    internal Component Copy() { return (Component)MemberwiseClone(); }
}

// A child follows its parent's place, turn and scale; the game is flat, so only the turn about z counts
public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    private Transform _parent;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = Vector3.one;

    // Keeps the local values, as a scene's hierarchy does
    public Transform parent {
        get { return _parent; }
        // Unlike Unity, whose parent setter keeps the world position, turn and scale and adjusts
        // the local ones, this stub keeps the local values, so the world place moves with the new
        // parent.
        set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
    }
    public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
    public Vector3 position {
        get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
        set { localPosition = parent == null ? value : Vector3.Scale(Quaternion.Euler(0f, 0f, -parent.rotation.angle) * (value - parent.position), parent.lossyScale.Inverse()); }
    }
    public Quaternion rotation {
        get { return parent == null ? localRotation : parent.rotation * localRotation; }
        set { localRotation = parent == null ? value : Quaternion.Euler(0f, 0f, value.angle - parent.rotation.angle); }
    }
    public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
}

public class MonoBehaviour : Component {
    public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate }); }
    public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
}

public sealed class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal int frame;
    internal float resumeAt;
}

public sealed class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Material : Object { }
public class Sprite : Object { }
public class AudioClip : Object { }
public class MeshRenderer : Component { public Material material; }
public class SpriteRenderer : Component { public Sprite sprite; }
public class Rigidbody : Component { public Vector3 velocity; }
public class BoxCollider : Component { public Vector3 size = Vector3.one; }
public class Collision { public GameObject gameObject; }

public class AudioSource : Component {
    /// <summary>
    /// Plays no audio, unlike Unity: it only logs "sound: " and the clip's name, which the tests
    /// look for in Host.Log.
    /// </summary>
    public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    /// <summary>
    /// Unity returns zero below a small magnitude; this stub only at exactly zero, so a tiny vector
    /// still gets length 1.
    /// </summary>
    public Vector3 normalized { get { return magnitude > 0f ? this * (1f / magnitude) : zero; } }
    internal Vector3 Inverse() { return new Vector3(1f / x, 1f / y, 1f / z); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
}

// Only the turn about z: eulerAngles.z in 0 to 360
public struct Quaternion {
    internal float angle;
    /// <summary>
    /// Drops x and y, where Unity builds a full rotation from all three.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) { return new Quaternion { angle = z }; }
    public Vector3 eulerAngles { get { return new Vector3(0f, 0f, (angle % 360f + 360f) % 360f); } }
    public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(0f, 0f, a.angle + b.angle); }
    public static Vector3 operator *(Quaternion q, Vector3 v) {
        double r = q.angle * Math.PI / 180.0;
        return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
    }
}

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    // Touching edges are not an overlap
    public bool Overlaps(Rect other) { return other.x + other.width > x && other.x < x + width && other.y + other.height > y && other.y < y + height; }
}

public struct Color { public float r, g, b, a; }

public static class Mathf {
    public static float Abs(float f) { return Math.Abs(f); }
}

public static class Random {
    private static System.Random random = new System.Random();
    public static void InitState(int seed) { random = new System.Random(seed); }
    // The maximum is excluded
    public static int Range(int minInclusive, int maxExclusive) { return minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : minInclusive; }
    // Both ends included, in either order
    public static float Range(float min, float max) { return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min); }
}

public static class Time {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public enum KeyCode { None = 0, Escape = 27 }

public static class Input {
    public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
}

public static class Debug {
    /// <summary>
    /// Unlike Unity, each message also goes to Host.Log, which the tests compare.
    /// </summary>
    public static void Log(object message) { Console.WriteLine(message); Host.Log.Add(message.ToString()); }
}

public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

public static class Application {
    public static NetworkReachability internetReachability {
        // Any network at all counts as a local network here; Unity can also report a carrier data
        // network, which this stub never does.
        get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
    }
}

// Kept in a file beside the program, so that values survive a restart
public static class PlayerPrefs {
    /// <summary>
    /// Unity keeps these in the platform's own store; this stub keeps one key=value line per int,
    /// written only by Save, where Unity also saves on quit.
    /// </summary>
    public static string FilePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
    private static Dictionary<string, int> values;
    private static Dictionary<string, int> Values {
        get { return values ??= File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>(); }
    }
    public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }
    public static void SetInt(string key, int value) { Values[key] = value; }
    public static void DeleteAll() { Values.Clear(); }
    public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
}

// What the host's asset table holds at that path; null where nothing is
public static class Resources {
    public static Object Load(string path) { return Host.Assets.TryGetValue(path, out Object asset) ? asset : null; }
    public static T Load<T>(string path) where T : Object { return Load(path) as T; }
}
}
