// Stands in for Unity's engine: scene objects, their components and the scripts' life cycle
// (Awake, Start, Update, coroutines, Invoke), with only the members that the scripts and the
// player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything a scene holds.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the whole hierarchy with its components into the scene as a root.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Remove();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The objects active in the hierarchy, and their components, that are of type T.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// The first object of that name that is active in the hierarchy, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(r => r.transform.Tree());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            foreach (Component component in components)
            {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene, with their scripts' coroutines and
        /// invokes.
        /// </summary>
        internal void Remove()
        {
            foreach (GameObject gone in transform.Tree())
            {
                foreach (MonoBehaviour behaviour in gone.components.OfType<MonoBehaviour>())
                {
                    Engine.Forget(behaviour);
                }
            }
            transform.SetParent(null);
            roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        /// <summary>
        /// Counts inactive children too.
        /// </summary>
        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                GameObject.roots.Add(gameObject);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return children.ToList().SelectMany(c => c.Tree()).Prepend(gameObject);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine to its first yield at once, then on in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        /// <summary>
        /// Calls the method after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Engine.Call(this, methodName));
        }
    }

    /// <summary>
    /// The life cycle: Awake, Start before the first Update, Update every frame, and the coroutines
    /// and invokes, which wait on scaled time.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static double time;
        static int frame;

        class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public int frame;
            public Action action;
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, due = time + delay, frame = frame, action = action });
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0f : wait.seconds, () => Step(owner, routine));
            }
        }

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            behaviour.GetType().GetMethod(method, flags, Type.EmptyTypes)?.Invoke(behaviour, null);
        }

        internal static void Forget(MonoBehaviour behaviour)
        {
            behaviours.Remove(behaviour);
            timers.RemoveAll(t => t.owner == behaviour);
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviours.Contains(behaviour) && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Awake()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList().Where(b => !b.awoken && Live(b)))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// One frame: scaled time moves on; new scripts get Awake and Start, all get Update; then
        /// the coroutines and invokes that are due, each at the earliest in the frame after it was
        /// set.
        /// </summary>
        internal static void Run(float seconds)
        {
            frame++;
            time += seconds * Time.timeScale;
            Awake();
            foreach (MonoBehaviour behaviour in behaviours.ToList().Where(b => !b.started && b.enabled && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList().Where(b => b.started && b.enabled && Live(b)))
            {
                Call(behaviour, "Update");
            }
            foreach (Timer timer in timers.ToList().Where(t => t.frame < frame && t.due <= time))
            {
                if (timers.Remove(timer))
                {
                    timer.action();
                }
            }
        }
    }
}
