// Stand-in for the Unity engine's player loop: the objects in play, engine messages, coroutines,
// scene loading, physics and destruction, one frame at a time as the host asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator it;
            internal int frame;
            internal float until;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<string> loads = new List<string>();
        internal static List<Component> pending;
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int frame;
        private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Engine messages are found by name on the most derived class that declares them.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            MethodInfo m;
            if (!methods.TryGetValue((type, message, args.Length), out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[(type, message, args.Length)] = m;
            }
            try { return m == null ? null : m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Awake(Component c)
        {
            c.awake = true;
            if (c is MonoBehaviour) Send(c, "Awake");
        }

        /// <summary>Components made inside wake once all of them and their fields are set.</summary>
        internal static T Build<T>(Func<T> make)
        {
            // Unity runs Awake as each component is added during Instantiate; here every component
            // made inside waits until the whole build returns.
            List<Component> outer = pending;
            pending = new List<Component>();
            T made = make();
            List<Component> woken = pending;
            pending = outer;
            foreach (Component c in woken)
                if (!c.dead && !c.awake && c.gameObject.activeInHierarchy) Awake(c);
            return made;
        }

        internal static void Wake(GameObject g)
        {
            if (pending != null || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) if (!c.awake && !c.dead) Awake(c);
            foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        /// <summary>
        /// Only public fields are copied, and references keep pointing at the source's objects,
        /// whereas Unity also copies serialized private fields and points references inside the
        /// copied hierarchy at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject g = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            g.tag = source.tag;
            g.self = source.self;
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = g.AddComponent(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, f.GetValue(c));
            }
            foreach (Transform t in source.transform.children) Clone(t.gameObject, g.transform);
            return g;
        }

        internal static void Step(Routine r, bool start)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (start && more) routines.Add(r);
            if (!more) { routines.Remove(r); return; }
            WaitForSeconds wait = r.it.Current as WaitForSeconds;
            r.frame = frame + 1;
            r.until = wait == null ? 0 : Time.time + wait.seconds;
        }

        private static bool Live(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.dead && c.awake && c.gameObject.activeInHierarchy && (b == null || b.enabled);
        }

        internal static void Frame()
        {
            frame++;
            string[] scenes = loads.ToArray();
            loads.Clear();
            foreach (string s in scenes) Build(() => { Application.scenes[s](); return 0; });

            MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour c in behaviours)
            {
                if (c.started || !Live(c)) continue;
                c.started = true;
                IEnumerator routine = Send(c, "Start") as IEnumerator;
                if (routine != null) c.StartCoroutine(routine);
            }
            foreach (MonoBehaviour c in behaviours)
                if (c.started && Live(c)) Send(c, "Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame <= frame && Time.time + 0.0001f >= r.until) Step(r, false);

            Physics();
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
        }

        /// <summary>Bodies move by their velocity; triggers report the colliders that meet or part.</summary>
        private static void Physics()
        {
            // Bodies move once per frame, after Update and coroutines, with no gravity, whereas
            // Unity steps physics at a fixed rate before Update and applies gravity by default.
            foreach (Rigidbody b in components.OfType<Rigidbody>().Where(Live))
                b.transform.position += b.velocity * Time.deltaTime;
            Collider[] live = components.OfType<Collider>().Where(c => Live(c) && c.enabled).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Overlap here is a distance test against the two radii whatever the collider shape,
            // and no Rigidbody is needed, whereas Unity sends trigger messages only when one of
            // the pair has a Rigidbody.
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) &&
                        (live[i].transform.position - live[j].transform.position).magnitude < live[i].radius + live[j].radius)
                        now.Add((live[i], live[j]));
            foreach ((Collider a, Collider b) in now.Except(touching).ToArray()) Meet(a, b, "OnTriggerEnter");
            foreach ((Collider a, Collider b) in touching.Except(now).ToArray()) Meet(a, b, "OnTriggerExit");
            touching = now;
        }

        private static void Meet(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(Live).ToArray()) Send(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(Live).ToArray()) Send(m, message, a);
        }

        private static void Kill(Object o)
        {
            if (o.dead) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
                foreach (Component c in g.components.ToArray()) Kill(c);
                if ((object)g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else
            {
                Component c = (Component)o;
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null)
                {
                    if (c.awake) Send(c, "OnDestroy");
                    behaviour.StopAllCoroutines();
                }
                components.Remove(c);
                c.gameObject.components.Remove(c);
            }
            o.dead = true;
        }

        internal static void Clear()
        {
            foreach (GameObject g in objects) g.dead = true;
            foreach (Component c in components) c.dead = true;
            objects.Clear();
            components.Clear();
            routines.Clear();
            doomed.Clear();
            loads.Clear();
            touching.Clear();
            frame = 0;
        }
    }
}
