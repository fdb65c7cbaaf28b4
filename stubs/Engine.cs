// Stand-in for the Unity engine's player loop and for the contacts its physics engine reports: a host
// or a test steps frames, reports contacts and begins from an empty scene. No gravity, no collision
// detection, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// One frame: Start once before a behaviour's first Update, bodies moved by their velocity,
        /// Update on active objects, coroutines whose wait ran out resumed, destroyed objects removed.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var body in scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position.x += body.velocity.x * Time.deltaTime;
                body.transform.position.y += body.velocity.y * Time.deltaTime;
            }
            foreach (var behaviour in Behaviours()) Send(behaviour, "Update");
            foreach (var wait in waiting.Where(w => w.until <= clock).ToList())
            {
                waiting.Remove(wait);
                Resume(wait.routine);
            }
            scene.RemoveAll(o => o.destroyed);
        }

        /// <summary>
        /// A contact between two objects: OnCollisionEnter2D, then OnCollisionStay2D, to each side.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            foreach (var message in new[] { "OnCollisionEnter2D", "OnCollisionStay2D" })
            {
                foreach (var behaviour in Behaviours(a)) Send(behaviour, message, new Collision2D { gameObject = b });
                foreach (var behaviour in Behaviours(b)) Send(behaviour, message, new Collision2D { gameObject = a });
            }
        }

        /// <summary>
        /// An object kept out of the scene, to be copied in by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Begins from an empty scene, no key held, time at 0 and running.
        /// </summary>
        public static void Clear()
        {
            scene.Clear();
            waiting.Clear();
            Input.held.Clear();
            Time.time = 0;
            clock = 0;
            Time.timeScale = 1;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        private static MonoBehaviour[] Behaviours(params GameObject[] objects)
        {
            return (objects.Length > 0 ? objects : scene.ToArray()).Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>
        /// Calls a message method by name, as the engine does, with or without its parameter; only
        /// while the behaviour's object is active.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null || !behaviour.gameObject.activeSelf) return;
            method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args.Take(method.GetParameters().Length).ToArray(), null);
        }

        public static readonly List<GameObject> scene = new List<GameObject>();

        private static readonly List<(IEnumerator routine, double until)> waiting = new List<(IEnumerator, double)>();

        /// <summary>
        /// Game time summed without float rounding, so that a wait of 5 s at 60 frames a second ends
        /// on frame 300.
        /// </summary>
        private static double clock;
    }
}
