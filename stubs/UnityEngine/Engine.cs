// Stand-in for Unity: not the Unity engine. The frame loop, coroutines, invokes, cloning,
// destruction, mouse clicks, trigger overlaps and rigidbody motion that the scripts rely on, and
// the Engine driver through which a host runs frames and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Driver, not Unity API: runs frames, clicks objects and empties the scene
    /// </summary>
    public static class Engine
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wake;
            public long frame;
        }

        internal sealed class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static double clock;
        static long frame;

        /// <summary>
        /// The objects without a parent, in the order they were made
        /// </summary>
        public static List<GameObject> RootObjects
        {
            get { return objects.Where(o => o.transform.parent == null).ToList(); }
        }

        /// <summary>
        /// Empties the scene and the clock
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            awoken.Clear();
            started.Clear();
            touching.Clear();
            clock = 0;
            Time.time = 0;
        }

        /// <summary>
        /// Runs one frame of dt seconds
        /// </summary>
        public static void Step(float dt)
        {
            frame++;
            clock += dt;
            Time.time = (float)clock;
            Time.deltaTime = dt;
            foreach (MonoBehaviour b in Behaviours())
            {
                Awake(b);
                if (started.Add(b)) Send(b, "Start");
            }
            Physics(dt);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (started.Contains(b) && b) Send(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame < frame && clock >= r.wake - 1e-5) Advance(r);
            }
            foreach (Invoke i in invokes.ToList())
            {
                if (!i.owner || !i.owner.gameObject.activeInHierarchy) invokes.Remove(i);
                for (; invokes.Contains(i) && clock >= i.next - 1e-5; i.next += Math.Max(i.rate, dt)) Call(i.owner, i.method);
            }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>
        /// Mouse down, up and click on an active object with an enabled collider
        /// </summary>
        public static void Click(GameObject target)
        {
            if (!target || !target.activeInHierarchy || !target.components.OfType<Collider2D>().Any(c => c.enabled)) return;
            foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
            {
                foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void Physics(float dt)
        {
            Component[] active = Object.FindObjectsOfType<Component>();
            foreach (Rigidbody2D body in active.OfType<Rigidbody2D>()) body.transform.localPosition += (Vector3)(body.velocity * dt);
            var colliders = active.OfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Every pair of enabled colliders on different objects counts here, with no
                    // trigger flag or Rigidbody2D needed, and only the enter message is sent.
                    // Unity needs a Rigidbody2D on one side and a trigger collider, and it also
                    // sends OnTriggerStay2D and OnTriggerExit2D.
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !a.enabled || !b.enabled) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && awoken.Add(b)) Send(b, "Awake");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var routine = new Routine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.owner == owner && r.name == name);
        }

        static void Advance(Routine routine)
        {
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested coroutine, waits
            // only one frame here. Unity waits until such a value finishes.
            var wait = routine.body.Current as WaitForSeconds;
            routine.wake = clock + (wait == null ? 0 : wait.seconds);
            routine.frame = frame;
        }

        /// <summary>
        /// Calls a method by name, private ones and those of base classes too
        /// </summary>
        internal static object Call(Component target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try
                {
                    return m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    // The exception reaches the caller of Step or Click and ends that frame. Unity
                    // instead logs an exception thrown from a message and goes on with the frame.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return null;
        }

        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            if (target) Call(target, message, args);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // No OnDestroy is sent here, whereas Unity sends OnDestroy to a destroyed behaviour
            // that had been active.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParentLocal(null);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Clones the hierarchy of the original, pointing references inside it at the clones
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneObject(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            // Values other than Unity objects, arrays and generic lists, such as
                            // an instance of a plain serializable class, stay shared by reference
                            // with the original. Unity's Instantiate copies such fields by value.
                            field.SetValue(pair.Value, MapValue(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            foreach (Component c in map.Values.OfType<Component>().Where(c => c.gameObject.activeInHierarchy)) Awake(c);
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.SetActive(source.activeSelf);
            clone.transform.SetParentLocal(parent);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform) CloneObject(child.gameObject, clone.transform, map);
            return clone;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object clone) ? clone : obj;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
