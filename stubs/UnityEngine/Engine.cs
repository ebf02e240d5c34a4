// Stand-in for the Unity engine's player loop: the live scene, Awake/Start/Update/LateUpdate/OnGUI,
// Invoke, coroutines, messages and Instantiate. Its API (Engine.*) is the stand-in's own; the
// host program and the tests drive it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        /// <summary>Runs the action at the start of the next frame (an ad that arrives from the network).</summary>
        public static void Later(Action action) { nextFrame.Add(action); }

        /// <summary>Every line the stand-ins printed since the last Reset, in order.</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>Where printed lines go besides Lines; null keeps them quiet.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Print(string line)
        {
            Lines.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>An empty scene at time 0.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (GameObject go in objects.ToList()) Object.Destroy(go);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            Lines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.pressed.Clear();
            GUI.click = null;
            Random.seed = seed;
        }

        /// <summary>Makes objects built outside the scene live, as a loaded scene does: Awake runs for each active behaviour.</summary>
        public static void Load(params GameObject[] roots)
        {
            foreach (GameObject root in roots) Register(root);
            foreach (GameObject root in roots) AwakeAll(root);
        }

        public static IEnumerable<GameObject> SceneObjects { get { return objects; } }

        /// <summary>One frame: time moves on, due Invokes and coroutines run, then Start, Update, LateUpdate and OnGUI.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Action action in nextFrame.ToList())
            {
                nextFrame.Remove(action);
                action();
            }
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                if (p.target) Call(p.target, p.method, null);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (co.owner) co.Step();
            coroutines.RemoveAll(co => co.done || !co.owner);

            var live = objects.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live.Where(b => !b.started && b.enabled))
            {
                mb.started = true;
                Call(mb, "Start", null);
            }
            foreach (string phase in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour mb in live)
                    if (mb && mb.enabled && mb.gameObject.active) Call(mb, phase, null);
            foreach (NavMeshAgent agent in objects.SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
                agent.Move(deltaTime);
            foreach (MonoBehaviour mb in live)
                if (mb && mb.enabled && mb.gameObject.active) Call(mb, "OnGUI", null);
            Input.pressed.Clear();
            GUI.click = null;
        }

        /// <summary>Steps frames of 1/30 s until that many game seconds have passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 0.0001f;
            while (Time.time < end) Step();
        }

        internal static void Register(GameObject go)
        {
            if (!go.inScene) { go.inScene = true; objects.Add(go); }
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
        }

        internal static void AwakeAll(GameObject go)
        {
            if (!go.inScene || !go.active) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
            foreach (Transform child in go.transform.children.ToList()) AwakeAll(child.gameObject);
        }

        /// <summary>Calls a method by name, any access, with the value when it takes one. False when the component has none.</summary>
        internal static bool Call(Component target, string method, object value)
        {
            MethodInfo m = Receiver(target.GetType(), method, value == null ? 0 : 1);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>The behaviour's method of that name taking at most one argument, the one taking argCount first.</summary>
        public static MethodInfo Receiver(Type type, string method, int argCount)
        {
            var found = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == method && m.GetParameters().Length <= 1));
            return found.OrderBy(m => m.GetParameters().Length == argCount ? 0 : 1).FirstOrDefault();
        }

        internal static bool Deliver(GameObject go, string method, object value)
        {
            if (!go.active) return false;
            bool received = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour) received |= Call(c, method, value);
            return received;
        }

        /// <summary>Copies a GameObject with its children and components, or the GameObject of a component;
        /// references inside the copy point at the copy. The copy is live and awake.</summary>
        internal static Object Clone(Object original)
        {
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null) return original.CloneShallow();
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(root, map);
            foreach (Object o in map.Values.ToList()) Remap(o, map);
            copy.transform.parent = null;
            copy.name = root.name + "(Clone)";
            Register(copy);
            AwakeAll(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject go, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)go.CloneShallow();
            copy.components = new List<Component>();
            copy.inScene = false;
            map[go] = copy;
            foreach (Component c in go.components)
            {
                var cc = (Component)c.CloneShallow();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                if (cc is Transform t) t.children = new List<Transform>();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in go.transform.children)
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentT" || f.Name == "components") continue;
                    object v = f.GetValue(o);
                    if (v is Object r && map.TryGetValue(r, out Object m)) f.SetValue(o, m);
                    else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var a = (Object[])arr.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] is not null && map.TryGetValue(a[i], out Object mi)) a[i] = mi;
                        f.SetValue(o, a);
                    }
                }
            }
        }
    }
}
