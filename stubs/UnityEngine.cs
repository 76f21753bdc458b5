// Stand-in for the Unity engine (namespace UnityEngine), which cannot be had here: only the members
// that the scripts in src/, the example and the tests call. Engine.Frame is this stand-in's own frame
// step, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        }

        // Calls the method, private ones too, on each behaviour of this object, as Unity does for
        // OnCollisionEnter and OnTriggerEnter.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message that no behaviour receives is dropped silently here, while Unity's
                // SendMessage by default logs an error that it has no receiver.
                if (c is MonoBehaviour && method != null) method.Invoke(c, new[] { value });
            }
        }
    }

    // The base of Unity's objects; a destroyed one may no longer be used.
    public class Object
    {
        internal bool destroyed;
        /// <summary>
        /// Destroy here only sets a flag, at once. Unity destroys the object at the end of the
        /// frame, and a destroyed Unity object then compares equal to null, which this Object does
        /// not.
        /// </summary>
        public static void Destroy(Object obj) { if (obj != null) obj.destroyed = true; }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the coroutine to its first yield at once; Engine.Frame resumes it.
        public void StartCoroutine(IEnumerator routine) { Engine.Advance(new Engine.Routine { owner = this, body = routine }); }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
    }

    public class Transform : Component
    {
        public Vector3 position, forward = new Vector3(0, 0, 1);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            forward = d * (1f / (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Rotate(position - point, axis, angle);
            forward = Rotate(forward, axis, angle);
        }

        // Rodrigues' rotation of v about the unit axis k by the given degrees.
        static Vector3 Rotate(Vector3 v, Vector3 k, float degrees)
        {
            float c = (float)Math.Cos(degrees * Math.PI / 180), s = (float)Math.Sin(degrees * Math.PI / 180);
            Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            return v * c + cross * s + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - c));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1f;
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live in memory for this process only, while Unity's PlayerPrefs are written to
        /// disk and outlast the app.
        /// </summary>
        public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static bool isEditor;
        public static string identifier;
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentDataPath")).FullName; }
        }

        // Records the scene and ends the objects of the current one; the host builds the next.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.EndScene();
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum TextureFormat { RGB24 }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // The stand-in screen is blank, as a new texture's pixels already are.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            if (destroyed) throw new NullReferenceException("The texture has been destroyed");
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    public class WWW
    {
        readonly string path;
        public WWW(string url) { path = url.Substring("file://".Length); }

        // A PNG file gives a texture of its size (read from its header); a missing one gives none.
        public Texture2D texture
        {
            get
            {
                if (!File.Exists(path)) return null;
                byte[] png = File.ReadAllBytes(path);
                // Only the width and height in the PNG header, at bytes 16 and 20, are read and
                // the pixels stay blank, while Unity's WWW decodes the whole image.
                return new Texture2D(BigEndian(png, 16), BigEndian(png, 20), TextureFormat.RGB24, false);
            }
        }

        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float wait;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        // One frame: Start once, then Update, on each enabled behaviour of each active object; then
        // the coroutines whose wait (in scaled time) is over resume, at the end of the frame.
        public static void Frame(float seconds = 1f / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Routine[] waiting = routines.ToArray();
            // Only Start and Update are called; Unity also calls Awake, OnEnable, FixedUpdate and
            // LateUpdate, none of which run here.
            Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
            Each(b => { if (b.started) Call(b, "Update"); });
            foreach (Routine r in waiting)
            {
                if (routines.Contains(r) && (r.wait -= Time.deltaTime) <= 0) Advance(r);
            }
        }

        internal static void Advance(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            // A null yield and WaitForEndOfFrame both wait zero here, so either resumes in the
            // next Engine.Frame, while Unity resumes WaitForEndOfFrame at the end of the same
            // frame.
            r.wait = w == null ? 0 : w.seconds;
            routines.Add(r);
        }

        internal static void EndScene()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
        }

        static void Each(Action<MonoBehaviour> act)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.enabled && o.activeSelf && !o.destroyed) act(b);
                }
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(b, null);
        }
    }
}
