/*
 * One instance for the whole run, kept across scene loads. The first to awake stays; a later copy
 * (a scene loaded again) destroys itself. When no scene holds one, I makes it on first use.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class wqGlobalSingletonBehaviour<T> : MonoBehaviour where T : Component
    {
        private static T instance;

        public static T I
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        public static T Instance
        {
            get { return I; }
        }

        protected virtual void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this as T;
            DontDestroyOnLoad(gameObject);
            DoAwake();
        }

        public virtual void DoAwake()
        {
        }
    }
}
