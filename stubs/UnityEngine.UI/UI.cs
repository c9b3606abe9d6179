// Stand-in for Unity's UI, Events and SceneManagement namespaces: a Text label, UnityEvent with
// listeners set in the inspector (a target object, a method name and an optional object or string
// argument), and the active scene's name and index.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
        public string stringArgument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void AddPersistentListener(Object target, string methodName, string argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, stringArgument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null) continue;
                if (!Messages.Send(call.target, call.methodName, (object)call.argument ?? call.stringArgument))
                    Debug.LogError("UnityEvent: " + call.target.name + " has no method " + call.methodName);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }
    }
}
