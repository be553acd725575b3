// Stand-in for the Unity engine: objects, components and behaviours with their coroutines,
// written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Live components of T or a subclass on active objects, in the order they were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every live object of the scene.
        /// </summary>
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { Owner = this };
            All.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This stub only sets the flag, while Unity also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs a new script's Awake inside AddComponent when its object is active; this
            // stub waits for the frame loop's next wake-up pass.
            var component = new T { Owner = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // This stub matches only whole names, while Unity's Find also accepts a path with
            // slashes.
            return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Component : Object
    {
        internal GameObject Owner;
        internal bool Destroyed;

        public GameObject gameObject
        {
            get
            {
                if (Destroyed)
                {
                    throw new MissingReferenceException("The " + GetType().Name + " of " + Owner.name + " has been destroyed but is still used.");
                }
                return Owner;
            }
        }

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The object's own components, then each child's and their descendants', in hierarchy order.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return InHierarchy(gameObject).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        static IEnumerable<Component> InHierarchy(GameObject root)
        {
            return root.Components.Concat(root.transform.Children.SelectMany(c => InHierarchy(c.Owner)));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.Children.Remove(this);
                parentTransform = value;
                value?.Children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal IEnumerator Steps;
        internal double ResumeAt;
        internal int Frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started;
        private readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it when its wait is over.
        /// A destroyed script throws, as in the engine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            _ = gameObject;
            var started = new Coroutine { Steps = routine };
            routines.Add(started);
            Resume(started);
            return started;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        /// <summary>
        /// Resumes each routine whose wait is over, but none that already ran in this frame.
        /// </summary>
        internal void ResumeDue()
        {
            foreach (var routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.Frame < EngineLoop.Frame && EngineLoop.Now >= routine.ResumeAt - 1e-4)
                {
                    Resume(routine);
                }
            }
        }

        private void Resume(Coroutine routine)
        {
            routine.Frame = EngineLoop.Frame;
            bool more = false;
            EngineLoop.Run(() => more = routine.Steps.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.Steps.Current as WaitForSeconds;
            routine.ResumeAt = EngineLoop.Now + (wait == null ? 0 : wait.Seconds);
        }
    }
}
