// Stand-in for the Unity engine, not the engine: the object model that the game's scripts call
// (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform), with no hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null gives false here; Unity's operator also gives false for an object that has
        /// been destroyed.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            FrameLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                FrameLoop.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FrameLoop.objects.Find(o => o.active && o.tag == tag);

        /// <summary>
        /// A message that no component handles is skipped silently here. Unity's SendMessage, by
        /// default, logs an error when it finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                (component as MonoBehaviour)?.Message(methodName, value);
        }

        /// <summary>
        /// Activating runs Awake (once) and OnEnable at once; deactivating runs OnDisable and stops
        /// the object's coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour)
                {
                    if (value)
                        behaviour.Wake();
                    else
                        behaviour.Sleep();
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        // With no hierarchy, the object itself is all that is searched.
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls neither OnEnable nor OnDisable. Unity's
        /// enabled property calls them at once.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        // With no parent, local values are the world values.
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator body;
            public string name;
            public double resumeAt;
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        readonly List<Routine> routines = new List<Routine>();
        readonly List<(string method, double at)> invokes = new List<(string, double)>();
        bool awoken, onEnableCalled;
        internal bool started;

        internal bool Running => enabled && gameObject.activeSelf;

        /// <summary>
        /// Calls a message method by name, as the engine does; an exception is logged and the
        /// frame goes on.
        /// </summary>
        internal object Message(string name, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), name), out MethodInfo method))
                messages[(GetType(), name)] = method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (enabled && !onEnableCalled && gameObject.activeSelf)
            {
                onEnableCalled = true;
                Message("OnEnable");
            }
        }

        internal void Sleep()
        {
            routines.Clear();
            if (onEnableCalled)
            {
                onEnableCalled = false;
                Message("OnDisable");
            }
        }

        public void StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public void StartCoroutine(string methodName) => Begin((IEnumerator)Message(methodName), methodName);
        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);
        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.now + time));

        void Begin(IEnumerator body, string name)
        {
            Routine routine = new Routine { body = body, name = name };
            routines.Add(routine);
            Advance(routine);
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
        void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else
                routine.resumeAt = Time.now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal void StepTimers()
        {
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && Time.now + 1e-5 >= routine.resumeAt)
                    Advance(routine);
            foreach ((string method, double at) call in invokes.ToArray())
                if (Time.now + 1e-5 >= call.at)
                {
                    invokes.Remove(call);
                    Message(call.method);
                }
        }
    }

    /// <summary>
    /// The engine's frame loop, run by the host. Scene objects are kept in the order they were
    /// made, and components in the order they were added.
    /// </summary>
    public static class FrameLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void Frame(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in all)
                if (behaviour.gameObject.activeSelf)
                    behaviour.Wake();
            foreach (MonoBehaviour behaviour in all)
                if (behaviour.Running && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            foreach (MonoBehaviour behaviour in all)
                if (behaviour.Running && behaviour.started)
                    behaviour.Message("Update");
            foreach (MonoBehaviour behaviour in all)
                if (behaviour.gameObject.activeSelf)
                    behaviour.StepTimers();
            foreach (MonoBehaviour behaviour in all)
                if (behaviour.Running && behaviour.started)
                    behaviour.Message("LateUpdate");
            Input.released.Clear();
        }
    }
}
