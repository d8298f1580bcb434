// Plain stand-in for the Unity engine, not a rebuilt one: only the members that the game's scripts
// and the player call. Objects live in memory; there is no renderer, physics, audio device or input,
// so Debug, Application.OpenURL and AudioSource.Play write to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            return GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        /// <summary>
        /// This takes effect at once, unlike Unity, which waits until the end of the current frame.
        /// The children of a destroyed GameObject are not destroyed with it here, unlike Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        // As in Unity, a destroyed object equals null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// This only sets the flag; unlike Unity, no Awake, OnEnable or OnDisable runs when the
        /// object is shown or hidden.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string value) { return tag == value; }

        // Does not call Awake: the player calls Awake, then Start, as Unity does at a scene load.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return includeInactive || activeInHierarchy ? transform.Tree(includeInactive).OfType<T>().ToArray() : new T[0];
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class MonoBehaviour : Component { }
    public class Camera : Component { }
    public class Collider : Component { }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal IEnumerable<Component> Tree(bool includeInactive)
        {
            return gameObject.components.Concat(children.Where(c => includeInactive || c.gameObject.activeSelf)
                .SelectMany(c => c.Tree(includeInactive)));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(.5f, .5f);
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        // The point relative to the RectTransform's position; the camera is ignored.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size * .5f; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        // No physics engine: a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// An empty list throws here, while Unity's Mathf.Min returns 0 for it.
        /// </summary>
        public static float Min(params float[] values) { return values.Min(); }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true here; in Unity it is true only in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.Company.ProductName";
        // There is no store app here: the URL is written instead.
        public static void OpenURL(string url) { Console.WriteLine("Opens " + url); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) ? (string)v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// Stays true until Stop is called, unlike Unity, where it turns false once a clip that
        /// does not loop has ended.
        /// </summary>
        public bool isPlaying { get; private set; }

        // No audio device: writes what would play.
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Plays " + clip.name + " at volume " + volume);
        }
        public void Stop() { isPlaying = false; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        Color32[] pixels;
        bool readable = true;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>
        /// Gives the stored array itself, unlike Unity, which returns a copy; writing into it
        /// changes this texture.
        /// </summary>
        public Color32[] GetPixels32()
        {
            if (!readable)
                throw new UnityException("Texture '" + name + "' is not readable.");
            return pixels;
        }
        public void SetPixels32(Color32[] colors) { GetPixels32(); pixels = colors; }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { readable = !makeNoLongerReadable; }

        // Samples between the four nearest pixel centres, rows from the bottom, edges clamped.
        public Color GetPixelBilinear(float u, float v)
        {
            GetPixels32();
            float x = u * width - .5f, y = v * height - .5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            Color At(int i, int j) { return pixels[Math.Clamp(j, 0, height - 1) * width + Math.Clamp(i, 0, width - 1)]; }
            return Color.Lerp(Color.Lerp(At(x0, y0), At(x0 + 1, y0), x - x0),
                              Color.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), x - x0), y - y0);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot argument is ignored here, while Unity keeps it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in only: the scene asked for last; the player takes it after each command and loads it.
        public static string requested;
        public static void LoadScene(string sceneName) { requested = sceneName; }
    }
}
