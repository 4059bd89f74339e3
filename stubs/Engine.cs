// Stand-in for Unity's engine, not Unity: the player loop that the host drives (frames, messages by name,
// coroutines, 2D triggers, destruction at the end of the frame), with Time, Input, WaitForSeconds and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: what Unity's player loop does, one frame of 1/60 s at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static int frame;
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resume;
        }

        /// <summary>
        /// Start before a behaviour's first Update, then physics, Update, coroutines, and at the end
        /// the destroyed objects and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            Input.down = Input.pressed;
            Input.pressed = new HashSet<KeyCode>();

            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Simulate();
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
                if (routines.Contains(routine) && frame >= routine.frame && time >= routine.resume)
                    Step(routine);

            foreach (Object target in destroyQueue.ToList())
                DestroyNow(target);
            destroyQueue.Clear();
            SceneManager.LoadPending();
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>
        /// Takes an object out of the scene, as a prefab: never found, updated or hit.
        /// </summary>
        public static void Prefab(GameObject go)
        {
            foreach (GameObject part in go.Tree())
                objects.Remove(part);
        }

        internal static void Awake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static void DisableAll(IEnumerable<GameObject> gos)
        {
            foreach (MonoBehaviour behaviour in gos.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList())
                Disable(behaviour);
        }

        static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.awoken && behaviour.enabled)
                Send(behaviour, "OnDisable");
            routines.RemoveAll(routine => routine.owner == behaviour);
        }

        /// <summary>
        /// Destroys every object that is not kept through a load.
        /// </summary>
        internal static void Unload() => Kill(objects.Where(go => !go.transform.root.gameObject.kept).ToList());

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject go)
            {
                Kill(go.Tree().ToList());
                return;
            }
            var component = (Component)target;
            if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
                Disable(behaviour);
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        static void Kill(List<GameObject> gos)
        {
            DisableAll(gos);
            foreach (GameObject go in gos)
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled time.
        /// </summary>
        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            routine.resume = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        /// <summary>
        /// Moves each Rigidbody2D by its velocity, then sends OnTriggerEnter2D to both objects of each
        /// pair of circles that has begun to overlap, where one of them has a Rigidbody2D.
        /// </summary>
        static void Simulate()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.position += body.velocity * Time.deltaTime;

            CircleCollider2D[] circles = Object.FindObjectsOfType<CircleCollider2D>();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < circles.Length; i++)
                for (int j = i + 1; j < circles.Length; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    Vector3 gap = a.transform.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && gap.x * gap.x + gap.y * gap.y <= reach * reach)
                        now.Add((a, b));
                }
            foreach ((CircleCollider2D a, CircleCollider2D b) in now.Except(touching).ToList())
            {
                Touch(a, b);
                Touch(b, a);
            }
            touching = now;
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.GetComponents<MonoBehaviour>().Where(b => b.enabled))
                Send(behaviour, "OnTriggerEnter2D", other);
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        Space,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// True in the frame after the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
