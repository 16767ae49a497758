// Stand-in for the Unity host's side: it holds the scene builders, runs frames (60 a second) and
// the scripts' messages, passes keys on, and records what the host would show outside the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(GameObject go, float at)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frame;
        internal static string pendingLevel;

        // One line for each thing the host would show outside the scene: scene, url, quit, sound,
        // music, ad and exception.
        public static readonly List<string> Events = new List<string>();
        public static readonly List<string> Logs = new List<string>();
        public static string Scene { get; private set; }

        public static void Event(string line)
        {
            Events.Add(line);
            Console.WriteLine(line);
        }

        internal static void Log(string line)
        {
            Logs.Add(line);
            Console.WriteLine(line);
        }

        internal static void Error(Exception e)
        {
            Event("exception " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
        }

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        // Every object that is active, in its scene and not destroyed.
        internal static List<GameObject> Live()
        {
            return objects.Where(g => !g.asset && g.activeInHierarchy).ToList();
        }

        static IEnumerable<Component> Scripts(string message)
        {
            return Live().SelectMany(g => g.components.Where(c => !(c is Behaviour b) || b.enabled)).Where(c => Find(c.GetType(), message) != null);
        }

        public static void Load(string name)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(go);
            Scene = name;
            pendingLevel = null;
            Event("scene " + name);
            loading = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToList()) Wake(go);
            Sweep();
        }

        // Awake, once, for each component of an active object and its active children.
        internal static void Wake(GameObject go)
        {
            if (loading || go.asset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        public static void Frame()
        {
            frame++;
            // Each frame advances exactly timeScale/60 seconds, so 60 frames make one scaled
            // second, whereas Unity's deltaTime is the measured time of the real frame, scaled.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (Component c in Scripts("Start").Where(c => c.awoken && !c.started).ToList())
            {
                c.started = true;
                Call(c, "Start");
            }
            // No FixedUpdate message is ever sent, and physics advances once per frame by
            // deltaTime, whereas Unity steps physics in fixed steps (0.02 s by default) and calls
            // FixedUpdate before each one.
            if (Time.deltaTime > 0) Physics2D.Step(Time.deltaTime);
            WWW.WaitAll();
            Each("Update");
            foreach (Component c in Live().SelectMany(g => g.components).Where(c => c.routines.Count > 0).ToList())
            {
                foreach (Coroutine r in c.routines.ToList())
                {
                    bool ready = r.routine.Current is WWW w ? w.isDone : Time.time >= r.until;
                    if (ready && r.frame < frame && c.gameObject.activeInHierarchy) Resume(c, r);
                }
            }
            foreach (GameObject go in objects.Where(g => !g.activeInHierarchy)) foreach (Component c in go.components) c.routines.Clear();
            Each("LateUpdate");
            Input.down.Clear();
            Sweep();
            if (pendingLevel != null) Load(pendingLevel);
        }

        static void Each(string message)
        {
            foreach (Component c in Scripts(message).ToList()) Call(c, message);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        internal static void Resume(Component owner, Coroutine r)
        {
            bool more;
            try
            {
                more = !r.stopped && r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Error(e);
                more = false;
            }
            if (!more || r.stopped)
            {
                owner.routines.Remove(r);
                return;
            }
            r.frame = frame;
            // Only WaitForSeconds sets a wait time here, and a WWW waits until it is done; any
            // other yielded value, such as a nested Coroutine, resumes on the next frame, whereas
            // Unity waits for a yielded Coroutine to finish.
            r.until = r.routine.Current is WaitForSeconds ws ? Time.time + ws.seconds : 0;
        }

        // The most-derived declaration of a message, at any access level.
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = m;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null || c.destroyed || !c.gameObject.activeInHierarchy) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Error(e);
            }
        }

        internal static void Destroy(GameObject go, float delay)
        {
            doomed.Add((go, Time.time + delay));
        }

        static void Sweep()
        {
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Remove(d.go);
            }
        }

        /// <summary>
        /// Removed objects get no OnDisable or OnDestroy message, unlike Unity, which sends both to
        /// the scripts of a destroyed object.
        /// </summary>
        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        public static GameObject Find(string name)
        {
            return Live().FirstOrDefault(g => g.name == name);
        }

        // Marks an object as a prefab: not in the scene, only copied by Instantiate.
        public static void Prefab(GameObject go)
        {
            go.asset = true;
        }

        // Each active object: name, position, and what its components show.
        public static string Dump()
        {
            var text = new StringBuilder();
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.hidden)) Dump(go, "", text);
            return text.ToString();
        }

        static void Dump(GameObject go, string indent, StringBuilder text)
        {
            text.Append(indent + go.name + " " + go.transform.position);
            if (!go.transform.localScale.Equals(Vector3.one)) text.Append(" scale " + go.transform.localScale);
            foreach (string s in go.components.Select(c => c.Show()).Where(s => s != null)) text.Append(" " + s);
            text.AppendLine();
            foreach (Transform child in go.transform.children.Where(t => t.gameObject.activeSelf)) Dump(child.gameObject, indent + "  ", text);
        }

        // Everything back to a new start, for tests: no objects, time 0, no saved preferences.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            doomed.Clear();
            Events.Clear();
            Logs.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Physics2D.Reset();
            pendingLevel = null;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }
    }
}
