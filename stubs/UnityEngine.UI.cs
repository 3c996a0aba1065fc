// Stand-in for Unity's UI, events and scene loading (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement), not rebuilt: scenes are not loaded, a request is printed.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
public class Button : MonoBehaviour {
    public UnityEvent onClick = new UnityEvent();
    public bool interactable = true;

    // Host call: a player's click, which a button that is not interactable or not shown ignores
    public void Click() {
        if (interactable && gameObject.activeInHierarchy) onClick.Invoke();
    }
}

public class Text : MonoBehaviour {
    public string text = "";
}
}

namespace UnityEngine.Events {
public delegate void UnityAction();

public class UnityEvent {
    private readonly List<UnityAction> listeners = new List<UnityAction>();
    public void AddListener(UnityAction call) { listeners.Add(call); }
    public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
}
}

namespace UnityEngine.SceneManagement {
public enum LoadSceneMode { Single, Additive }

public static class SceneManager {
    public static void LoadSceneAsync(string sceneName, LoadSceneMode mode) { Debug.Log("scene requested: " + sceneName); }
}
}
