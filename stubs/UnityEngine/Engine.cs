// Stand-in for the Unity engine: loading a scene, frames, script messages, coroutines, 2D triggers,
// time, taps, prefs and the screen. Written from what the scripts use; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
    }

    /// <summary>Runs the scene as the engine would: messages, frames, coroutines and triggers.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this amount, so Time.deltaTime is constant, unlike
        /// Unity, where frame times vary.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loaded;
        internal static double time;
        static int frame;

        /// <summary>How many exceptions the scripts have thrown; each is printed as it happens.</summary>
        public static int Errors { get; private set; }

        /// <summary>Forgets the scene, its coroutines and the time, ready to build another.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            contacts = new HashSet<(Collider2D, Collider2D)>();
            loaded = false;
            time = 0;
            frame = 0;
            Errors = 0;
            Input.Clear();
        }

        /// <summary>Runs Awake and OnEnable for every behaviour on an active object, in creation order.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (var gameObject in objects.ToList())
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (var behaviour in gameObject.components.OfType<Behaviour>().ToList())
                {
                    Activate(behaviour);
                }
            }
        }

        /// <summary>One frame: Start where due, Update, the coroutines due, then trigger contacts.</summary>
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            Input.BeginFrame();
            bool startedOne = true;
            while (startedOne)
            {
                startedOne = false;
                foreach (var behaviour in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
                {
                    behaviour.started = true;
                    startedOne = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.isActiveAndEnabled) Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.stopped && frame >= coroutine.resumeFrame && time >= coroutine.resumeAt - 1e-6)
                {
                    Step(coroutine);
                }
            }
            Triggers();
            Input.EndFrame();
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Wait(double seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end) Frame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        internal static void Activate(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnableCalled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour behaviour)
        {
            if (!behaviour.onEnableCalled) return;
            behaviour.onEnableCalled = false;
            Send(behaviour, "OnDisable");
        }

        internal static void HierarchyChanged(GameObject gameObject, bool active)
        {
            foreach (var behaviour in gameObject.components.OfType<Behaviour>().ToList())
            {
                if (active)
                {
                    Activate(behaviour);
                }
                else
                {
                    Deactivate(behaviour);
                    StopCoroutines(c => c.owner == behaviour);
                }
            }
            foreach (var child in gameObject.transform.Children.ToList())
            {
                if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, active);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        static void Send(Behaviour behaviour, string message, params object[] arguments)
        {
            var method = FindMethod(behaviour.GetType(), message);
            if (method != null) Call(() => method.Invoke(behaviour, arguments));
        }

        /// <summary>Runs a script's code; what it throws is printed and counted, and the frame goes on.</summary>
        public static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Console.WriteLine("exception: " + e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            // On an inactive object it runs up to its first yield and no further.
            if (!owner.gameObject.activeInHierarchy) StopCoroutines(c => c == coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var coroutine in coroutines.Where(which).ToList())
            {
                coroutine.stopped = true;
                coroutines.Remove(coroutine);
            }
        }

        static void Step(Coroutine coroutine)
        {
            bool more = false;
            Call(() => more = coroutine.routine.MoveNext());
            if (!more || coroutine.stopped)
            {
                coroutine.stopped = true;
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = frame + 1;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>
        /// Contacts come from circle distance alone between enabled circle colliders, at least one
        /// of them with a body. There is no isTrigger check and no physics step, unlike Unity,
        /// which sends trigger messages only when a trigger collider is involved.
        /// </summary>
        static void Triggers()
        {
            var colliders = ActiveColliders().OfType<CircleCollider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            }
            var ended = contacts.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList();
            var begun = now.Where(p => !contacts.Contains(p)).ToList();
            contacts = now;
            foreach (var (a, b) in begun) Touch(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in ended) Touch(a, b, "OnTriggerExit2D");
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, b);
            foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, a);
        }

        internal static IEnumerable<Collider2D> ActiveColliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);

        /// <summary>Prints what the screen shows: every active object that draws, and the animator values set.</summary>
        public static void Show(TextWriter output)
        {
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy))
            {
                var parts = new List<string>();
                foreach (var component in gameObject.components)
                {
                    switch (component)
                    {
                        case SpriteRenderer renderer when renderer.enabled && renderer.sprite != null:
                            parts.Add("sprite " + renderer.sprite.name);
                            break;
                        case UI.Text text when text.enabled && !string.IsNullOrEmpty(text.text):
                            parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
                            break;
                        case UI.Image image when image.enabled && image.sprite != null:
                            parts.Add("image " + image.sprite.name);
                            break;
                        case TrailRenderer trail when trail.enabled:
                            parts.Add("trail");
                            break;
                        case Animator animator when animator.parameters.Count > 0:
                            parts.Add("animator " + string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)));
                            break;
                    }
                }
                if (parts.Count > 0) output.WriteLine($"{gameObject.name} {(Vector2)gameObject.transform.position}: {string.Join(", ", parts)}");
            }
        }
    }

    public static class Input
    {
        static Vector3? pending, current;

        /// <summary>A tap at a screen point; the next frame sees it.</summary>
        public static void Tap(float x, float y) => pending = new Vector3(x, y, 0);

        internal static void BeginFrame()
        {
            current = pending;
            pending = null;
            if (current != null) mousePosition = current.Value;
        }

        internal static void EndFrame() => current = null;

        internal static void Clear() { pending = current = null; }

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can report a press, and only in the frame of a tap. Unlike Unity, there is
        /// no real mouse state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && current != null;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
    }

    public static class Physics2D
    {
        /// <summary>The first collider, in creation order, that holds the point the ray passes through.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            foreach (var collider in Engine.ActiveColliders())
            {
                if (collider.OverlapPoint(ray.origin))
                {
                    return new RaycastHit2D { collider = collider, rigidbody = collider.attachedRigidbody };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Screen and world points are the same here.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, -10), Vector3.forward);
    }

    /// <summary>Keeps integer prefs in a plain text file, saved on every set: the file named by PLAYER_PREFS, else PlayerPrefs.txt here.</summary>
    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, int> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYER_PREFS") is string path && path != "" ? path : "PlayerPrefs.txt";

        static Dictionary<string, int> Values()
        {
            if (loadedPath != Path)
            {
                loadedPath = Path;
                values = new Dictionary<string, int>();
                if (File.Exists(loadedPath))
                {
                    foreach (var line in File.ReadAllLines(loadedPath))
                    {
                        int split = line.LastIndexOf('=');
                        if (split > 0 && int.TryParse(line.Substring(split + 1), out int value)) values[line.Substring(0, split)] = value;
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// Each set writes the whole file at once. Unity instead saves prefs on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
