// A plain stand-in for the Unity engine, not Unity: only the members src/ calls, plus what the
// start (play/Play.cs) needs to lay out the scenes and run one fixed 1/60 s frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { A, D, W, Space, Q, J, L, I, RightShift, U, Escape }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public static Vector2 operator -(Vector2 v) { return v * -1; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(x * x + y * y);
            this = length > 1e-5f ? this * (1 / length) : new Vector2(0, 0);
        }
    }

    // Placeholder art: a name and nothing else.
    public class Sprite { public string name; }
    public class Transform { public Vector3 position; }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component { public bool started; }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class TextMesh : Component { public string text; }
    public class Collider2D : Component { public Vector2 size; public bool isTrigger; }
    public class Collision2D : Component { }

    public class GameObject
    {
        // The loaded scene's objects.
        public static List<GameObject> all = new List<GameObject>();
        public string name, tag;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public static GameObject Find(string name) { return all.Find(o => o.activeSelf && o.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that no object has gives an empty array here, while Unity throws for a tag that is
        /// not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(o => o.activeSelf && o.tag == tag).ToArray(); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// This only flips the flag; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls no Awake or OnEnable here; scripts first run
            // when Start is called on the next frame.
            components.Add(new T { gameObject = this });
            return (T)components.Last();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        // Static, so it survives scene loads, as in Unity.
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = held;
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !last.Contains(key); }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }

    public static class Engine
    {
        static List<(Collider2D, Collider2D)> overlapping = new List<(Collider2D, Collider2D)>();

        // One frame in Unity's order: input, time, Start, physics, the button click, Update, scene load.
        public static void Frame(HashSet<KeyCode> keys, Action click)
        {
            Input.last = Input.held;
            Input.held = keys;
            // This is a fixed 1/60 s step scaled by timeScale, where Unity measures the real frame
            // time.
            Time.deltaTime = Time.timeScale / 60f;
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Bodies move by velocity alone, with no gravity, drag or collision response, whereas
            // a Unity Rigidbody2D by default falls under gravity and is pushed out of solid
            // colliders.
            foreach (var body in Active<Rigidbody2D>())
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, 0);
            }
            var boxes = Active<Collider2D>();
            var pairs = (from a in boxes from b in boxes.Skip(boxes.IndexOf(a) + 1) where Touch(a, b) select (a, b)).ToList();
            foreach (var pair in pairs)
            {
                if (!pair.a.isTrigger && !pair.b.isTrigger)
                {
                    Contact("OnCollisionStay2D", pair.a, pair.b);
                    continue;
                }
                // No OnTriggerExit2D, OnCollisionEnter2D or OnCollisionExit2D messages are sent,
                // unlike Unity.
                if (!overlapping.Contains(pair))
                {
                    Contact("OnTriggerEnter2D", pair.a, pair.b);
                }
                Contact("OnTriggerStay2D", pair.a, pair.b);
            }
            overlapping = pairs;
            click?.Invoke();
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                Call(behaviour, "Update");
            }
            if (SceneManager.next != null)
            {
                SceneManager.Open(SceneManager.next);
            }
        }

        public static List<T> Active<T>()
        {
            return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        // Overlapping boxes, at least one with a Rigidbody2D.
        static bool Touch(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null
                && Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2;
        }

        static void Contact(string message, Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object argument = message == "OnCollisionStay2D" ? new Collision2D { gameObject = other.gameObject } : other;
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>())
                {
                    Call(behaviour, message, argument);
                }
            }
        }

        // Finds private methods too, as Unity does.
        static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public Action layout;
        public int buildIndex { get { return SceneManager.scenes.IndexOf(this); } }
    }

    public static class SceneManager
    {
        // Build order.
        public static List<Scene> scenes = new List<Scene>();
        public static Scene next;
        static Scene active;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int buildIndex) { next = scenes[buildIndex]; }
        public static void LoadScene(string name) { next = scenes.Find(s => s.name == name); }

        // Drops the old scene's objects and lays out the new one.
        public static void Open(Scene scene)
        {
            GameObject.all.Clear();
            active = scene;
            next = null;
            scene.layout();
        }
    }
}
