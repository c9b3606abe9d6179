// Stand-in for 2D Toolkit: the UI manager. There is one; while it is disabled no tk2d UI
// control takes input.
using System.Linq;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
    private static tk2dUIManager instance;

    // The existing manager, or a new one on its own GameObject.
    public static tk2dUIManager Instance
    {
        get
        {
            tk2dUIManager manager = Instance__NoCreate;
            if (manager == null)
            {
                manager = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
                instance = manager;
            }
            return manager;
        }
    }

    // The existing manager, or null.
    public static tk2dUIManager Instance__NoCreate
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<tk2dUIManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDestroy()
    {
        if (ReferenceEquals(instance, this))
        {
            instance = null;
        }
    }

    // Whether a tk2d UI control takes input now: it is enabled, its object is active in the
    // hierarchy and the manager, if there is one, is enabled.
    internal static bool TakesInput(Behaviour control)
    {
        if (control == null || !control.enabled || !control.gameObject.activeInHierarchy)
        {
            return false;
        }
        tk2dUIManager manager = Instance__NoCreate;
        return manager == null || manager.enabled;
    }

    // Whether the pointer's input reaches the item: it takes input and its collider is the
    // nearest hit of a ray at the pointer.
    internal static bool TakesPointer(tk2dUIItem item)
    {
        if (!TakesInput(item))
        {
            return false;
        }
        RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition));
        return hits.Any(h => h.distance == hits[0].distance && h.transform == item.transform);
    }

    internal static void Send(GameObject target, string message, object arg)
    {
        if (target != null && !string.IsNullOrEmpty(message))
        {
            target.SendMessage(message, arg);
        }
    }
}
