// Stand-in for the Unity engine and Unity Ads: only what the scripts and the example call; no rendering, physics or ads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        static List<(Object obj, float due)> pending = new();

        // takes effect at the end of the frame in which t seconds have passed
        public static void Destroy(Object obj, float t = 0f) => pending.Add((obj, Time.time + t));
        internal static void destroy_due()
        {
            foreach (var p in pending.Where(p => p.due <= Time.time).ToList())
            {
                pending.Remove(p);
                (p.obj as Component)?.gameObject.components.Remove((Component)p.obj);
                // Only this object leaves the list; its children stay, unlike Unity, where
                // destroying a GameObject destroys its children too.
                GameObject.all.Remove(p.obj as GameObject);
            }
        }
    }

    public class GameObject : Object
    {
        // the active scene's objects
        public static List<GameObject> all = new();
        internal List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        // calls the method, public or not, on the enabled scripts of an active object; false when none has it
        public bool SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && b.enabled && activeInHierarchy)
                {
                    m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                    received = true;
                }
            }
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Transform GetChild(int index) => GameObject.all.Where(g => g.transform.parent == this).ElementAt(index).transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Adds the force straight to the velocity, unlike Unity, which scales it by the time step
        /// and the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound " + gameObject.name);
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) => Console.WriteLine(gameObject.name + " " + trigger);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public override string ToString() => $"({x}, {y})";
    }

    public enum TouchPhase
    {
        Moved,
        Stationary
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;

        // the host's frame
        public static void frame(float seconds)
        {
            deltaTime = seconds;
            time += seconds;
            // FixedUpdate runs exactly once per frame here, unlike Unity, where the number of
            // calls per frame follows a fixed time step.
            foreach (var message in new[] { "FixedUpdate", "Update" })
            {
                GameObject.all.ToList().ForEach(g => g.SendMessage(message));
            }
            Object.destroy_due();
        }
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.TextCore
{
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // build order: each scene's name and what puts its objects in place
        public static List<(string name, Action build)> scenes = new();
        static (string name, int buildIndex) active;

        public static (string name, int buildIndex) GetActiveScene() => active;
        public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));
        public static void LoadScene(int index)
        {
            // The new scene is built and started at once, while Unity completes a load in the next
            // frame.
            GameObject.all.Clear();
            active = (scenes[index].name, index);
            scenes[index].build();
            GameObject.all.ToList().ForEach(g => g.SendMessage("Start"));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId = "video") => Console.WriteLine("advert " + placementId);
    }
}
