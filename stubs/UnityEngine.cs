// Stand-in for the Unity engine API (namespaces UnityEngine and UnityEngine.UI): only the members
// that src/ calls, plus what a host needs to build a scene. No physics beyond moving bodies by their
// velocity (see Engine.cs), no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Puts a copy of the object and of its components, with their field values, into the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            foreach (var component in original.components.Where(c => !(c is Transform)))
                copy.Attach(component.CopyFor(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// A new object stands in the scene, at the origin, until destroyed.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public string name;

        public string tag = "Untagged";

        public bool activeSelf = true;

        public Transform transform;

        internal bool destroyed;

        internal readonly List<Component> components = new List<Component>();
    }

    public class Component : Object
    {
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        public Transform transform => gameObject.transform;

        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; Engine.Step resumes it when its wait runs
        /// out in game time.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Quaternion rotation;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    public class CharacterController : Component
    {
    }

    public class Animator : Component
    {
        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetTrigger(int id)
        {
            trigger = id;
        }

        /// <summary>
        /// The last trigger set, for a host or a test to read.
        /// </summary>
        public int trigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct Vector2
    {
        public float x;

        public float y;
    }

    public struct Vector3
    {
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float x;

        public float y;

        public float z;
    }

    public struct Quaternion
    {
    }

    public enum KeyCode
    {
        None,
        Space,
        LeftArrow,
        RightArrow,
        A,
        D
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// The keys held down; a host or a test adds and removes them.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    }

    public static class Time
    {
        /// <summary>
        /// The length of the current frame in game time: the step times timeScale.
        /// </summary>
        public static float deltaTime;

        public static float timeScale = 1;

        /// <summary>
        /// Game time since the scene began.
        /// </summary>
        public static float time;
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// An int from min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        private static readonly System.Random random = new System.Random();
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }

        public float seconds;
    }

    /// <summary>
    /// Float values kept by key in a file, so that a later start finds them.
    /// </summary>
    public static class PlayerPrefs
    {
        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static float GetFloat(string key)
        {
            return Read().TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetFloat(string key, float value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value.ToString("R", CultureInfo.InvariantCulture)));
        }

        private static Dictionary<string, float> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, float>();
            return File.ReadAllLines(path).Select(l => l.Split('='))
                .ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Next to the program that runs the scripts; bin/ is ignored by git.
        /// </summary>
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
