// Stand-in for the Unity player's main loop, as the host program drives it. Not a Unity type: the
// start (play/) and the tests use it to register scene builders, load scenes, step frames on a
// fixed simulated time step and press keys. Each frame runs, in Unity's order: pending Start
// calls, Update, coroutines, LateUpdate, end-of-frame coroutines, the destroys queued this frame
// and a requested scene load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances the clock and Time.deltaTime by exactly this step, unlike Unity,
        /// where frame time follows real time.
        /// </summary>
        public const float DeltaTime = 1f / 30f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<string> sceneOrder = new List<string>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        private static Touch[] touchesNextFrame = new Touch[0];
        private static int suspended;
        private static string pendingScene;
        private static AsyncOperation pendingAsync;

        internal static HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        internal static Touch[] touchesThisFrame = new Touch[0];
        internal static int frameCount;
        internal static float time;

        public static string ActiveScene { get; private set; }
        public static int ActiveSceneIndex { get; private set; }
        public static bool QuitRequested { get; set; }
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Errors = new List<string>();

        // ---- host API ----

        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) sceneOrder.Add(name);
            builders[name] = build;
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 5 && objects.Any(o => !o.destroyed); pass++)
            {
                foreach (GameObject go in objects.ToList()) DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            keysNextFrame.Clear();
            keysThisFrame.Clear();
            touchesNextFrame = touchesThisFrame = new Touch[0];
            Coroutines.Clear();
            pendingScene = null;
            pendingAsync = null;
            ActiveScene = null;
            QuitRequested = false;
            frameCount = 0;
            time = 0;
            Errors.Clear();
            // The random generator restarts from one fixed seed at each reset, so runs repeat the
            // same sequence, unlike Unity, which seeds it anew at each start.
            Random.InitState(12345);
            Input.mousePosition = Vector3.zero;
        }

        public static void LoadScene(string name)
        {
            PerformLoad(name, false);
        }

        public static void PressKey(KeyCode key)
        {
            keysNextFrame.Add(key);
        }

        // Fingers on the screen during the next frame.
        public static void Touch(params Touch[] touches)
        {
            touchesNextFrame = touches;
        }

        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
        }

        public static IEnumerable<GameObject> Objects { get { return LiveObjects(); } }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / DeltaTime - 0.0001);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            frameCount++;
            time += DeltaTime;
            keysThisFrame = new HashSet<KeyCode>(keysNextFrame);
            keysNextFrame.Clear();
            touchesThisFrame = touchesNextFrame;
            touchesNextFrame = new Touch[0];

            RunPendingStarts();
            // Only Update and LateUpdate are called each frame; unlike Unity's player loop there
            // is no FixedUpdate, physics step, OnGUI or rendering.
            CallAll("Update");
            Coroutines.Resume(Coroutines.Phase.AfterUpdate);
            RunPendingStarts();
            CallAll("LateUpdate");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            // Objects passed to Destroy this frame are still alive for LateUpdate and end-of-frame
            // coroutines here, unlike Unity, which destroys them before rendering and so before
            // WaitForEndOfFrame resumes.
            ProcessDestroyQueue();
            keysThisFrame.Clear();
            touchesThisFrame = new Touch[0];

            // An async load happens all at once at the end of the first frame in which
            // allowSceneActivation is true, with no background loading as in Unity.
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                PerformLoad(op.sceneName, true);
                op.progressField = 1f;
                op.isDoneField = true;
            }
            else if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                PerformLoad(name, true);
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(string name)
        {
            pendingScene = name;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            var op = new AsyncOperation { sceneName = name, progressField = 0.9f };
            pendingAsync = op;
            return op;
        }

        internal static string SceneName(int index)
        {
            // Indices follow the order of RegisterScene calls, not a build settings list; an index
            // out of range gives null, so LoadLevel(int) then leaves no load pending and logs
            // nothing, where Unity reports an error.
            return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;
        }

        private static void PerformLoad(string name, bool sendLoaded)
        {
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (!go.destroyed && !go.transform.root.gameObject.persistent && go.transform.parent == null) DestroyNow(go);
            }
            ActiveScene = name;
            ActiveSceneIndex = sceneOrder.IndexOf(name);
            int firstNew = objects.Count;
            suspended++;
            try
            {
                build();
            }
            finally
            {
                suspended--;
            }
            foreach (GameObject go in objects.Skip(firstNew).ToList())
            {
                if (!go.destroyed && go.transform.parent == null) Wake(go);
            }
            if (sendLoaded)
            {
                foreach (Behaviour b in behaviours.ToList())
                {
                    if (b is MonoBehaviour && !b.destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, "OnLevelWasLoaded", ActiveSceneIndex);
                }
            }
        }

        // ---- registration and lifecycle ----

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(o => !o.destroyed).ToList();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null) behaviours.Add(b);
        }

        internal static void Suspend() { suspended++; }
        internal static void Resume() { suspended--; }

        internal static void ComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || suspended > 0 || !c.gameObject.activeInHierarchy) return;
            AwakeAndEnable(b);
        }

        internal static void Wake(GameObject go)
        {
            if (suspended > 0 || !go.activeInHierarchy) return;
            Activate(go);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (suspended > 0) return;
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive) Activate(go);
            else if (!isActive && wasActive) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (suspended > 0 || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabledField) AwakeAndEnable(b);
            else if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Messages.Send(b, "OnDisable", null);
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                Behaviour b = c as Behaviour;
                if (b != null && !b.destroyed) AwakeAndEnable(b);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (go.activeInHierarchy && child.gameObject.activeSelf && !child.gameObject.destroyed) Activate(child.gameObject);
            }
        }

        private static void AwakeAndEnable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Send(b, "Awake", null);
            }
            if (b.destroyed || !b.enabledField || b.onEnableCalled || !b.gameObject.activeInHierarchy) return;
            b.onEnableCalled = true;
            Messages.Send(b, "OnEnable", null);
            if (!b.started) pendingStart.Add(b);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
            foreach (Component c in go.components.ToList())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                Coroutines.StopAll(b);
                if (b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    Messages.Send(b, "OnDisable", null);
                }
            }
        }

        private static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                List<Behaviour> batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (Behaviour b in batch)
                {
                    if (b.started || b.destroyed || !b.enabledField || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    var routine = Messages.Invoke(b, "Start", null) as System.Collections.IEnumerator;
                    if (routine != null && b is MonoBehaviour) Coroutines.Start((MonoBehaviour)b, routine, null);
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.destroyed || !b.started || !b.enabledField || !b.gameObject.activeInHierarchy) continue;
                Messages.Send(b, message, null);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + Math.Max(0, delay)));
        }

        private static void ProcessDestroyQueue()
        {
            List<KeyValuePair<Object, float>> due = destroyQueue.Where(p => p.Value <= time + 0.0001f).ToList();
            destroyQueue.RemoveAll(p => p.Value <= time + 0.0001f);
            foreach (var pair in due) DestroyNow(pair.Key);
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                if (wasActive) Deactivate(go);
                DestroyHierarchy(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component c = obj as Component;
            if (c != null && !(c is Transform))
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    Coroutines.StopAll(b);
                    if (b.onEnableCalled)
                    {
                        b.onEnableCalled = false;
                        Messages.Send(b, "OnDisable", null);
                    }
                    if (b.awoken) Messages.Send(b, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyHierarchy(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    Coroutines.StopAll(b);
                    if (b.awoken && !b.destroyed) Messages.Send(b, "OnDestroy", null);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        internal static void ReportException(Exception e, string where)
        {
            Exception inner = e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            string text = inner.GetType().Name + " in " + where + ": " + inner.Message + "\n" + inner.StackTrace;
            Errors.Add(text);
            Console.Error.WriteLine(text);
        }
    }
}
