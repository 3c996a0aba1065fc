// Stand-in for the iTween plug-in, not rebuilt: a plain linear tween of localScale, run as a component
// of the tweened object as iTween does.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear, easeInBounce, easeOutBounce }

    private Vector3 from, to;
    private float duration, elapsed;

    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) {
        Stop(target);
        iTween tween = target.AddComponent<iTween>();
        Vector3 scale = target.transform.localScale;
        tween.from = scale;
        // Easetype and any other key are ignored: every tween here is linear, where iTween applies
        // the easetype given.
        tween.to = new Vector3(Get(args, "x", scale.x), Get(args, "y", scale.y), Get(args, "z", scale.z));
        tween.duration = Get(args, "time", 1f);
    }

    public static void Stop(GameObject target) {
        foreach (iTween tween in target.components.OfType<iTween>().ToList()) Destroy(tween);
    }

    private static float Get(Hashtable args, string key, float otherwise) {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update() {
        elapsed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, duration > 0f ? elapsed / duration : 1f);
        if (elapsed >= duration) Destroy(this);
    }
}
