// Stand-in for Unity's application services: Application (paths, platform, scene loading, URLs,
// quit), Screen, Cursor, Input, Camera, Physics, Time, Debug, Gizmos, Graphics and the attributes
// scripts use. OpenURL and Quit are printed to the host's output; Debug and print go to standard
// error. Screen points map one to one onto world x and y.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Application
    {
        /// <summary>
        /// Always reports a Linux player, unlike Unity, which reports the platform it actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.PersistentDataPath);
                return Engine.PersistentDataPath;
            }
        }

        public static string loadedLevelName { get { return Engine.ActiveScene; } }
        public static int loadedLevel { get { return Engine.ActiveSceneIndex; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }

        public static void OpenURL(string url)
        {
            Engine.Out.WriteLine("OpenURL " + url);
        }

        /// <summary>
        /// Nothing exits: the flag only makes Engine.Run stop stepping further frames, unlike
        /// Unity's Quit, which closes the player.
        /// </summary>
        public static void Quit()
        {
            Engine.Out.WriteLine("Quit");
            Engine.QuitRequested = true;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool fullScreen;

        /// <summary>
        /// A fixed list of three modes, not the display's supported resolutions as in Unity.
        /// </summary>
        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1024, height = 768, refreshRate = 60 },
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode)
        {
            texture = tex;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Settable so the host can place the pointer; Unity's mousePosition is read-only and
        /// follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysThisFrame.Contains(key);
        }

        public static int touchCount { get { return Engine.touchesThisFrame.Length; } }

        public static Touch GetTouch(int index)
        {
            return Engine.touchesThisFrame[index];
        }

    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes any Camera found and creates a persistent one when there is none; Unity returns
        /// the first enabled camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera cam = Object.FindObjectOfType<Camera>();
                if (cam == null)
                {
                    var go = new GameObject("Main Camera");
                    Object.DontDestroyOnLoad(go);
                    cam = go.AddComponent<Camera>();
                }
                return cam;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, pos.y, -100000f), Vector3.forward);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Ignores the ray's direction and length and tests only whether its x and y fall inside
        /// each enabled collider's bounds; hits come back sorted by distance, unlike Unity's
        /// unordered result.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                Bounds b = c.bounds;
                if (ray.origin.x < b.min.x || ray.origin.x > b.max.x || ray.origin.y < b.min.y || ray.origin.y > b.max.y) continue;
                hits.Add(new RaycastHit { transform = c.transform, collider = c, point = new Vector3(ray.origin.x, ray.origin.y, b.min.z), distance = b.min.z - ray.origin.z });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
