/*
 * The one instance of a manager in the loaded scene. I and Instance return the instance set when it
 * awoke, or find it in the scene when it has not awoken yet; Inited tells whether it is alive. The
 * instance forgets itself when destroyed with its scene.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : Component
    {
        private static T instance;

        public static T I
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }

        public static T Instance
        {
            get { return I; }
        }

        public static bool Inited
        {
            get { return instance != null; }
        }

        protected virtual void Awake()
        {
            instance = this as T;
            DoAwake();
        }

        public virtual void DoAwake()
        {
        }

        public virtual void DoDestroy()
        {
        }

        public virtual void OnDestroy()
        {
            DoDestroy();
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
