// Stand-in for the Unity player, not rebuilt: the scene, the asset table and the frame loop that runs
// the game's behaviours, coroutines, invokes and physics. The example and the tests call it as the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Host {
    internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float next, rate; }

    // What Resources.Load finds, by path
    public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
    // Everything Debug.Log printed: ads, sounds, billing answers and scene requests
    public static readonly List<string> Log = new List<string>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
    private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    private static int frameCount;

    // Destroys every object of the scene and forgets the assets, the log and the time
    public static void Clear() {
        foreach (GameObject obj in objects.ToArray()) Destroy(obj);
        Assets.Clear(); Log.Clear(); invokes.Clear(); keys.Clear(); toStart.Clear(); coroutines.Clear(); touching.Clear();
        Time.time = 0f;
    }

    // A prefab or other asset: a GameObject leaves the scene and waits in the table for Instantiate
    public static void AddAsset(string path, Object asset) {
        Assets[path] = asset;
        if (asset is GameObject root) foreach (GameObject obj in Tree(root)) {
            objects.Remove(obj);
            toStart.RemoveAll(b => b.gameObject == obj);
        }
    }

    // A key pressed for the next frame
    public static void PressKey(KeyCode key) { keys.Add(key); }

    // Frames of 1/60 s for that many seconds
    public static void Run(float seconds) {
        for (int i = 0; i < Math.Round(seconds * 60f); i++) RunFrame(1f / 60f);
    }

    public static void RunFrame(float deltaTime) {
        frameCount++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Start before the first Update, for behaviours on active objects
        toStart.RemoveAll(b => b.destroyed);
        for (List<MonoBehaviour> ready; (ready = toStart.Where(Alive).ToList()).Count > 0;) foreach (MonoBehaviour b in ready) {
            toStart.Remove(b);
            if (Alive(b)) Send(b, "Start");
        }
        foreach (MonoBehaviour b in Components<MonoBehaviour>().ToList()) if (Alive(b) && !toStart.Contains(b)) Send(b, "Update");
        foreach (Coroutine c in coroutines.ToList()) {
            if (!Alive(c.owner)) coroutines.Remove(c);
            else if (c.frame < frameCount && Time.time + 1e-4f >= c.resumeAt) Step(c);
        }
        foreach (Invocation i in invokes.ToList())
            while (invokes.Contains(i) && Alive(i.owner) && Time.time + 1e-4f >= i.next) { i.next += i.rate; Send(i.owner, i.method); }
        // Bodies move by velocity alone; Unity's Rigidbody also applies gravity unless it is
        // turned off, and it steps on the fixed timestep.
        foreach (Rigidbody body in Components<Rigidbody>().ToList()) body.transform.localPosition += body.velocity * deltaTime;
        Collide();
        keys.Clear();
    }

    // OnCollisionEnter on both objects when two box colliders, one of them with a Rigidbody, start to overlap
    private static void Collide() {
        List<BoxCollider> boxes = Components<BoxCollider>().ToList();
        HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < boxes.Count; i++) for (int j = i + 1; j < boxes.Count; j++) {
            BoxCollider a = boxes[i], b = boxes[j];
            if (a.destroyed || b.destroyed || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !Overlap(a, b)) continue;
            now.Add((a, b));
            if (touching.Contains((a, b))) continue;
            SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }
        touching = now;
    }

    private static bool Overlap(BoxCollider a, BoxCollider b) {
        Vector3 d = a.transform.position - b.transform.position;
        Vector3 size = Vector3.Scale(a.transform.lossyScale, a.size) + Vector3.Scale(b.transform.lossyScale, b.size);
        // Only x and y of the transforms' positions and scales are compared, with z and rotation
        // ignored. Unity's physics tests the rotated boxes in three dimensions.
        return Math.Abs(d.x) * 2f < Math.Abs(size.x) && Math.Abs(d.y) * 2f < Math.Abs(size.y);
    }

    internal static IEnumerable<T> Components<T>() where T : Component {
        return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
    }

    private static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

    private static IEnumerable<GameObject> Tree(GameObject root) {
        return new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));
    }

    // OnEnable at once when added; Start in the next frame
    internal static void Register(MonoBehaviour behaviour) {
        toStart.Add(behaviour);
        if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
    }

    private static void SendAll(GameObject obj, string message, params object[] args) {
        foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList()) if (!obj.destroyed && !b.destroyed) Send(b, message, args);
    }

    // Messages are found by name, private methods included
    private static void Send(MonoBehaviour target, string message, params object[] args) {
        (Type, string) key = (target.GetType(), message);
        if (!messages.TryGetValue(key, out MethodInfo method))
            messages[key] = method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
        if (method == null) return;
        try { method.Invoke(target, args); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    // Runs to the first yield at once; null waits one frame, WaitForSeconds waits game time
    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
        Coroutine c = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(c);
        Step(c);
        return c;
    }

    private static void Step(Coroutine c) {
        if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
        c.frame = frameCount;
        c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
    }

    internal static void Destroy(Object obj) {
        if (obj == null || obj.destroyed) return;
        // Destruction takes effect at once here, children and OnDisable included. Unity defers the
        // actual destruction from Object.Destroy until after the current Update loop.
        obj.destroyed = true;
        if (obj is GameObject go) {
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            objects.Remove(go);
            foreach (Component c in go.components) {
                c.destroyed = true;
                if (c is MonoBehaviour b) Send(b, "OnDisable");
            }
        } else if (obj is Component component) {
            component.gameObject.components.Remove(component);
            if (component is MonoBehaviour b) Send(b, "OnDisable");
        }
    }

    // Clones the whole hierarchy and points every reference inside the clone at the cloned parts
    internal static GameObject Instantiate(GameObject original) {
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject copy = Clone(original, map);
        List<Component> copies = map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList();
        foreach (Component c in copies)
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
        foreach (MonoBehaviour b in copies.OfType<MonoBehaviour>()) Register(b);
        return copy;
    }

    private static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.SetActive(original.activeSelf);
        map[original] = copy;
        map[original.transform] = copy.transform;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (Component c in original.components.Where(c => !(c is Transform))) {
            Component clone = c.Copy();
            copy.components.Add(clone);
            map[c] = clone;
        }
        foreach (Transform child in original.transform.children) {
            GameObject childCopy = Clone(child.gameObject, map);
            childCopy.name = child.gameObject.name;
            childCopy.transform.parent = copy.transform;
        }
        return copy;
    }
}
}
