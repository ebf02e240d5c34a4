// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). The engine is not rebuilt: this keeps only what the
// game's scripts call, so that they run from a plain program and from tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Clone(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        /// <summary>
        /// Destruction happens at once in this stub, while Unity defers it until after the current
        /// frame's update loop, so code in the same frame sees the object gone sooner here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent = null;
                Engine.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Every live component of that type in the scene, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        internal virtual Object CloneShallow() { return (Object)MemberwiseClone(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public void SendMessage(string method) { gameObject.SendMessage(method); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
        public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string method, SendMessageOptions options) { gameObject.SendMessageUpwards(method, null, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method of this behaviour, private ones too, after the delay in game seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.time + time });
        }

        /// <summary>Drops this behaviour's pending Invokes of the named method.</summary>
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;

        /// <summary>Runs the routine to its next yield; a yielded WWW that is done does not hold it.</summary>
        internal void Step()
        {
            if (done) return;
            while (routine.MoveNext())
                if (!(routine.Current is WWW w) || !w.isDone) return;
            done = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>Active when this object and every parent are active.</summary>
        public bool active
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeAll(this);
        }

        public void SetActiveRecursively(bool value)
        {
            activeSelf = value;
            foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
            if (value) Engine.AwakeAll(this);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public Component[] GetComponents() { return components.ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        /// <summary>Adds a component by its class name, e.g. "AudioSource".</summary>
        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
                .First(t => t != null);
            return Attach((Component)Activator.CreateInstance(type));
        }

        /// <summary>Adds any component; Awake runs at once when the object is live and active.</summary>
        public Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (inScene && active && c is MonoBehaviour mb) Engine.Awake(mb);
            return c;
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }

        /// <summary>Calls every method of that name on this object's components.</summary>
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            if (!Engine.Deliver(this, method, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name + "!");
        }

        public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }

        /// <summary>Calls the method on this object and on every parent.</summary>
        public void SendMessageUpwards(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= Engine.Deliver(t.gameObject, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name + "!");
        }

        /// <summary>
        /// Only an exact name matches here; Unity's Find also accepts a hierarchy path with
        /// slashes, such as a parent's name followed by a child's name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.active);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.active).ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentT;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// localPosition is the world position in this stub and ignores the parent; in Unity it is
        /// relative to the parent transform.
        /// </summary>
        public Vector3 localPosition { get { return position; } set { position = value; } }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
