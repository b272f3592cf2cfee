// Stand-in for the Unity engine's player loop, driven by a host program: scenes registered by name and built in
// code, Awake, Start, Update and LateUpdate, coroutines, taps, mouse presses and keys, OnMouseDown on GUI elements,
// box triggers and collisions, deferred destroys and level loads. It draws nothing and simulates no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(GameObject obj, double at)> destroys = new();
        static readonly List<Routine> routines = new();
        static readonly HashSet<(Collider, Collider)> touching = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static bool building;
        static int frame;
        internal static string nextScene;
        internal static bool quitting;

        public static string scene { get; private set; }
        public static bool quit { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string name, Action build) => scenes[name] = build;

        // Keeps the object and its children out of the scene; they are only copied by Instantiate.
        public static void Prefab(GameObject original)
        {
            foreach (var g in original.Tree())
            {
                g.prefab = true;
                objects.Remove(g);
            }
        }

        public static GameObject Find(string name) =>
            objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault(o => o.name == name);

        // Empties the scene, time, input and the PlayerPrefs read so far; static fields of scripts stay.
        public static void Reset()
        {
            Clear();
            scene = null;
            quitting = quit = false;
            Time.timeScale = 1;
            Time.now = 0;
            Input.Set(new Touch[0], false, default, KeyCode.None);
            PlayerPrefs.Forget();
        }

        static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            nextScene = null;
        }

        // Builds the scene, then wakes every component of its active objects, as a scene file loads.
        public static void Load(string name)
        {
            Clear();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            scene = name;
            foreach (var o in objects.ToArray()) Awaken(o, false);
        }

        // Awake, once, for the components of an active object (and those below it) that have not had it.
        internal static void Awaken(GameObject go, bool below = true)
        {
            if (building || go.prefab || go.destroyed || !go.activeInHierarchy) return;
            foreach (var g in below ? go.Tree().ToArray() : new[] { go })
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (!c.awoken)
                        {
                            c.awoken = true;
                            if (c is MonoBehaviour) Call(c, "Awake");
                        }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--) Frame();
        }

        // One touch, Began in one frame and Ended in the next; its first frame is also a mouse press.
        public static void Tap(Vector2 point)
        {
            Frame(new[] { new Touch { phase = TouchPhase.Began, position = point } }, true, point);
            Frame(new[] { new Touch { phase = TouchPhase.Ended, position = point } }, false, point);
        }

        public static void Click(Vector2 point) => Frame(new Touch[0], true, point);
        public static void Key(KeyCode key) => Frame(new Touch[0], false, default, key);
        public static void Frame() => Frame(new Touch[0], false, default);

        static void Frame(Touch[] touches, bool press, Vector2 at, KeyCode key = KeyCode.None)
        {
            Input.Set(touches, press, at, key);
            frame++;
            Time.deltaTime = Time.timeScale / 60;
            Time.now += Time.deltaTime;
            foreach (var b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            if (press)
                foreach (var e in objects.ToArray().SelectMany(o => o.components.OfType<GUIElement>()))
                    if (Live(e) && e.HitTest(at)) Send(e.gameObject, "OnMouseDown");
            CallStarted("Update");
            foreach (var r in routines.ToArray()) Resume(r);
            Contacts();
            CallStarted("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= Time.now + 1e-6).ToArray())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            Input.Set(new Touch[0], false, default, KeyCode.None);
            if (nextScene != null) Load(nextScene);
            if (quitting)
            {
                PlayerPrefs.Save();
                quit = true;
            }
        }

        static void CallStarted(string name)
        {
            foreach (var b in Behaviours()) if (b.started && Live(b)) Call(b, name);
        }

        static MonoBehaviour[] Behaviours() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        static bool Live(Behaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled;

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in go.Tree().ToArray())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parent = null;
        }

        // Calls the named method whether public or private; an exception is logged and the frame goes on.
        static object Call(Component c, string name, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), name), out var method))
                methods[(c.GetType(), name)] = method = c.GetType().GetMethod(name, AnyInstance, args.Select(a => a.GetType()).ToArray());
            try { return method?.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        static void Send(GameObject go, string name, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (Live(b)) Call(b, name, args);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
        }

        // Runs to the first yield at once.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            r.frame = frame;
            r.wait = r.body.Current;
            r.until = r.wait is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }

        // A pending request holds the frame up to a sixtieth of a second of real time, as a frame would last.
        static void Resume(Routine r)
        {
            if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (r.frame == frame || (r.wait is WWW www ? !www.request.Wait(16) : Time.now + 1e-6 < r.until)) return;
            else if (!Step(r)) routines.Remove(r);
        }

        // Each object with a Rigidbody and a Collider against every other collider: boxes that begin to overlap.
        static void Contacts()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                var a = colliders[i];
                if (a.rigidbody == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    var b = colliders[j];
                    if (b.gameObject == a.gameObject || (j < i && b.rigidbody != null)) continue;
                    if (!Overlap(a.transform, b.transform)) touching.Remove((a, b));
                    else if (touching.Add((a, b))) Meet(a, b);
                }
            }
        }

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 d = a.position - b.position, reach = (a.localScale + b.localScale) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static void Meet(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            Vector3 pa = a.transform.position, pb = b.transform.position, point = (pa + pb) * 0.5f;
            var normal = (pa - pb).N;
            normal = normal.Length() > 0 ? System.Numerics.Vector3.Normalize(normal) : System.Numerics.Vector3.UnitY;
            Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, new ContactPoint { point = point, normal = Vector3.Of(normal) }));
            Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, new ContactPoint { point = point, normal = Vector3.Of(-normal) }));
        }
    }
}
