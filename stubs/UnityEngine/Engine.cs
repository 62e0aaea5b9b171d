// A plain stand-in for the Unity engine: its loop. The host loads a scene that its builder makes and
// runs it a frame at a time; the scripts' messages are their own methods, found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string name;
            public int frame;
            public double resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<GameObject, HashSet<GameObject>> contacts = new Dictionary<GameObject, HashSet<GameObject>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action build;
        static double time;
        static int frames;

        // Starts afresh, as a new process would: the builder makes the scene, then the behaviours of
        // active objects wake, oldest first.
        public static void Load(Action builder)
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            contacts.Clear();
            time = frames = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Application.isPlaying = true;
            build = builder;
            Build();
        }

        static void Build()
        {
            int from = behaviours.Count;
            build();
            Awake(from);
        }

        // Loads the scene again; objects kept by DontDestroyOnLoad stay and hear of it.
        internal static void Reload()
        {
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Remove(root);
            var kept = behaviours.ToList();
            Build();
            foreach (var behaviour in kept.Where(IsActive))
                Send(behaviour, "OnLevelWasLoaded", 0);
        }

        // One frame of 1/60 s.
        public static void Frame()
        {
            frames++;
            // Each frame is a fixed 1/60 s scaled by timeScale, where Unity measures the real time
            // between frames.
            Time.deltaTime = 1f / 60 * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;
            Input.NextFrame();
            Contacts();
            var newestFirst = Enumerable.Reverse(behaviours).ToList();
            foreach (var behaviour in newestFirst)
                if (IsActive(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (var behaviour in newestFirst.Where(b => IsActive(b) && b.started).ToList())
                if (IsActive(behaviour))
                    Send(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.frame < frames && time >= routine.resumeAt - 1e-6)
                    Step(routine);
            var keyEvents = Input.released.Select(k => new Event(EventType.KeyUp, k))
                .Concat(Input.pressed.Select(k => new Event(EventType.KeyDown, k)));
            foreach (var keyEvent in keyEvents)
            {
                Event.current = keyEvent;
                // OnGUI runs only once for each key up or down event, and not at all in a frame
                // without keys; Unity also calls it for layout, repaint and mouse events.
                foreach (var behaviour in newestFirst.Where(IsActive))
                    Send(behaviour, "OnGUI");
            }
        }

        // The components of a type on active objects, oldest first.
        internal static IEnumerable<T> Active<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        internal static void Awake(int from)
        {
            foreach (var behaviour in behaviours.Skip(from).ToList())
                if (IsActive(behaviour))
                    Send(behaviour, "Awake");
        }

        internal static void Remove(GameObject gameObject)
        {
            // The object goes at once, where Unity's Destroy waits until the end of the current
            // frame.
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            behaviours.RemoveAll(b => b.gameObject == gameObject);
            foreach (var child in gameObject.transform.children)
                Remove(child.gameObject);
            EndCoroutines();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name = null)
        {
            var routine = new Routine { owner = owner, steps = steps, name = name };
            routines.Add(routine);
            Step(routine);
        }

        // Ends the coroutines that the owner started by that method's name.
        internal static void StopCoroutine(MonoBehaviour owner, string name) =>
            routines.RemoveAll(r => r.owner == owner && r.name == name);

        internal static void EndCoroutines() => routines.RemoveAll(r => !IsActive(r.owner));

        // Runs a coroutine to its next yield; a WaitForSeconds resumes it once that much scaled time
        // has passed, anything else on the next frame.
        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frames;
            routine.resumeAt = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        // Box contacts of each object with a Rigidbody go to that object's behaviours.
        static void Contacts()
        {
            var boxes = Active<BoxCollider>().ToList();
            // Only the object with the Rigidbody hears of a contact, and nothing is pushed apart;
            // Unity sends collision messages to both objects and resolves the overlap.
            foreach (var body in boxes.Where(b => b.GetComponent<Rigidbody>() != null))
            {
                var touching = boxes.Where(b => b != body && b.Overlaps(body)).Select(b => b.gameObject).ToHashSet();
                var before = contacts.GetValueOrDefault(body.gameObject) ?? new HashSet<GameObject>();
                contacts[body.gameObject] = touching;
                foreach (var other in touching)
                    SendAll(body.gameObject, before.Contains(other) ? "OnCollisionStay" : "OnCollisionEnter", new Collision(other));
                foreach (var other in before.Where(o => !touching.Contains(o)))
                    SendAll(body.gameObject, "OnCollisionExit", new Collision(other));
            }
        }

        static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, argument);
        }

        static bool IsActive(MonoBehaviour behaviour) => behaviour.gameObject.activeInHierarchy;

        static void Send(MonoBehaviour behaviour, string message, params object[] arguments) =>
            Method(behaviour.GetType(), message)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }
    }
}
