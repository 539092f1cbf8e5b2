// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform: only the members that the game, the other stand-ins and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool x = (object)a == null || a.dead, y = (object)b == null || b.dead;
            return x || y ? x && y : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied in this stub, since the cast throws for a Component;
            // Unity also takes a component and returns the matching component of the copy.
            return World.Build(() => World.Clone((GameObject)original, null));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, whereas Unity applies it to the clone.
            GameObject clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) World.doomed.Add(obj);
        }

        /// <summary>Only a scene loaded alone unloads others, and none is here: the object is marked.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.dontDestroyOnLoad = true;
        }

        /// <summary>Components of type T on active objects, in order of creation.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return World.components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inWorld, self = true;
        public string tag = "Untagged";
        public Transform transform;
        public bool dontDestroyOnLoad { get; internal set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inWorld)
        {
            this.name = name;
            this.inWorld = inWorld;
            if (inWorld) World.objects.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        public bool activeSelf { get { return self; } }

        public bool activeInHierarchy
        {
            get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>
        /// This stub matches the whole name only, whereas Unity also reads a name with slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type));
        }

        private Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (inWorld)
            {
                World.components.Add(c);
                if (World.pending != null) World.pending.Add(c);
                else if (activeInHierarchy) World.Awake(c);
            }
            return c;
        }

        /// <summary>Activating wakes what has not woken; deactivating stops the coroutines below.</summary>
        public void SetActive(bool value)
        {
            self = value;
            if (value) World.Wake(this);
            else World.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>Depth first through the active objects, this one included.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!gameObject.activeInHierarchy) return new T[0];
            return gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield now; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // There is no check for an inactive object here, unlike Unity, which logs an error and
            // does not start the coroutine.
            World.Step(new World.Routine { owner = this, it = routine }, true);
        }

        public void StopAllCoroutines()
        {
            World.routines.RemoveAll(r => r.owner == (object)this);
        }

        public void Invoke(string methodName, float time)
        {
            // The delay runs as a coroutine here, so StopAllCoroutines cancels it, whereas in
            // Unity it does not cancel an Invoke.
            StartCoroutine(Later(methodName, time));
        }

        private IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            World.Send(this, methodName);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The world position here is the parent's position plus the local position, with the
            // parent's rotation and scale ignored, whereas Unity applies both.
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 p = position;
                if ((object)mParent != null) mParent.children.Remove(this);
                mParent = value;
                if ((object)value != null) value.children.Add(this);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
