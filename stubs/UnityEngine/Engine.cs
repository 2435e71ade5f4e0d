// Plain stand-in for the Unity engine: the frame loop, 2D box physics, input and scene loading, with the host's side of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: scene builders, frames, and what the game did.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static readonly List<GameObject> scene = new List<GameObject>();
        /// <summary>Told "scene N", "sound NAME" and "quit" as they happen.</summary>
        public static Action<string> log = _ => { };
        public static int level = -1;
        public static bool quit;
        internal static int pending = -1;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static int frame;
        static readonly List<(MonoBehaviour script, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Replaces the live scene by the one that the builder registered for n lays out.</summary>
        public static void Load(int n)
        {
            foreach (var g in scene) g.destroyed = true;
            scene.Clear();
            invokes.Clear();
            doomed.Clear();
            contacts.Clear();
            pending = -1;
            level = n;
            log("scene " + n);
            builders[n]();
        }

        /// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject g)
        {
            scene.Remove(g);
            foreach (var child in g.transform.children) Prefab(child.gameObject);
            return g;
        }

        /// <summary>Calls the named method, where it has one, on each script of the object.</summary>
        public static void Send(GameObject g, string method, params object[] args)
        {
            foreach (var script in g.components.OfType<MonoBehaviour>().ToList()) Call(script, method, args);
        }

        internal static void Later(MonoBehaviour script, string method, float seconds) =>
            invokes.Add((script, method, frame + (int)Math.Round(seconds / Step)));

        /// <summary>One frame: Start, Update, due Invokes, physics, then destruction and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            var scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts) Call(script, "Update");
            foreach (var due in invokes.Where(i => i.due <= frame).ToList())
            {
                invokes.Remove(due);
                if (!due.script.gameObject.destroyed) Call(due.script, due.method);
            }
            Physics();
            foreach (var g in doomed.ToList()) Remove(g);
            doomed.Clear();
            if (pending >= 0) Load(pending);
            Input.down.Clear();
        }

        static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, args);

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            foreach (var child in g.transform.children) Remove(child.gameObject);
        }

        static void Physics()
        {
            var boxes = scene.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (var body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                var t = body.transform;
                body.velocity.y -= 9.81f * body.gravityScale * Step;
                t.position = new Vector3(t.position.x + body.velocity.x * Step, t.position.y + body.velocity.y * Step, t.position.z);
                var box = body.GetComponent<Collider2D>();
                if (box == null || box.isTrigger || body.velocity.y > 0) continue;
                // A falling body that meets a solid collider without a body rests on top of it.
                foreach (var ground in boxes.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null && c.Overlaps(box)))
                {
                    t.position = new Vector3(t.position.x, ground.transform.position.y + (ground.size.y + box.size.y) / 2, t.position.z);
                    body.velocity.y = 0;
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in boxes)
                foreach (var b in boxes)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b))) Send(a.gameObject, "OnTriggerEnter2D", b);
                    }
            contacts = now;
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pending = index;

        public static void Quit()
        {
            Engine.quit = true;
            Engine.log("quit");
        }
    }

    public enum KeyCode { A, S, D, F, G, H, J, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: GetKeyDown is true for it during the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int min, int max) => source.Next(min, max);
    }
}
