// Stand-in for the Unity engine (not the real engine): the one static world that runs the messages,
// frames, coroutines, copies, destroys and scene loads. EngineHost is how host/ plays the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, KeyValuePair<string, float>> animationEvents = new Dictionary<string, KeyValuePair<string, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        internal static string sceneName = string.Empty;
        internal static double clock;
        static int frame;
        static bool inStep;

        class Routine
        {
            public Component owner;
            public IEnumerator body;
            public Action action;
            public int waitFrame = int.MaxValue;
            public double waitTime = double.MaxValue;
            public bool endOfFrame;
        }

        internal static void Reset()
        {
            foreach (var go in roots.ToArray())
            {
                MarkDestroyed(go);
            }
            roots.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            sceneBuilders.Clear();
            animationEvents.Clear();
            pendingScene = null;
            sceneName = string.Empty;
            clock = 0;
            frame = 0;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go.components)
            {
                c.destroyed = true;
            }
            foreach (var child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
            go.destroyed = true;
        }

        // Scene objects in hierarchy order, parents before children.
        internal static List<GameObject> AllObjects(bool activeOnly)
        {
            var list = new List<GameObject>();
            foreach (var root in roots.ToArray())
            {
                Collect(root, list, activeOnly);
            }
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list, bool activeOnly)
        {
            if (go.destroyed || (activeOnly && !go.active))
            {
                return;
            }
            list.Add(go);
            foreach (var child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list, activeOnly);
            }
        }

        internal static Transform CreateChild(Transform parent, string name)
        {
            var go = new GameObject(name, false);
            go.lenient = true;
            go.transform.parentT = parent;
            parent.children.Add(go.transform);
            Activate(go);
            return go.transform;
        }

        internal static void Send(Component c, string message)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a message and carries on with the frame; here
                // the original exception is rethrown, so the rest of the frame's messages are
                // skipped, though Step's finally still runs the deferred destroys and scene load.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // The most derived declaration of a message, private ones too.
        static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + ":" + message;
            if (messages.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            messages[key] = found;
            return found;
        }

        // Fills null serialized fields of the hierarchy, then runs Awake on its active components.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            var all = new List<GameObject>();
            bool more = true;
            while (more)
            {
                more = false;
                all.Clear();
                Collect(go, all, false);
                foreach (var obj in all)
                {
                    foreach (var c in obj.components.ToArray())
                    {
                        if (!c.filled)
                        {
                            c.filled = true;
                            Fill(c);
                            more = true;
                        }
                    }
                }
            }
            all.Clear();
            Collect(go, all, true);
            foreach (var obj in all)
            {
                foreach (var c in obj.components.ToArray())
                {
                    if (!c.awoken && !c.destroyed && obj.activeInHierarchy)
                    {
                        c.awoken = true;
                        // Unity follows Awake with OnEnable; this stub sends no OnEnable.
                        Send(c, "Awake");
                    }
                }
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized)
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        // What the engine's deserializer leaves in a field the prefab does not set.
        static void Fill(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string))
                {
                    value = string.Empty;
                }
                else if (t.IsArray)
                {
                    value = Array.CreateInstance(t.GetElementType(), 0);
                }
                else if (IsList(t) || typeof(UnityEventBase).IsAssignableFrom(t) || (t.IsSerializable && !t.IsGenericType && !t.IsAbstract && t.IsClass && !typeof(Delegate).IsAssignableFrom(t)))
                {
                    value = Activator.CreateInstance(t);
                }
                else if (t == typeof(GameObject))
                {
                    // Unity leaves an unassigned GameObject or component reference null; here it
                    // becomes a lenient placeholder child named after the field.
                    value = PlaceholderChild(c.transform, f.Name).gameObject;
                }
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    Transform child = PlaceholderChild(c.transform, f.Name);
                    value = t.IsAssignableFrom(typeof(RectTransform)) ? child : ComponentOf(child.gameObject, t);
                }
                else if (t == typeof(Sprite))
                {
                    // Unity leaves an unassigned sprite null; here it gets a 100 by 100
                    // placeholder named after the field.
                    value = new Sprite(f.Name, 100, 100);
                }
                else if (t == typeof(Material) || t == typeof(Font) || t == typeof(AudioClip))
                {
                    // Likewise an unassigned material, font or clip becomes a blank object named
                    // after the field here, not null as in Unity.
                    value = Activator.CreateInstance(t);
                    ((Object)value).name = f.Name;
                }
                if (value != null)
                {
                    f.SetValue(c, value);
                }
            }
        }

        // Fields of the same name on one object stand for the same child.
        static Transform PlaceholderChild(Transform parent, string name)
        {
            return parent.children.Find(t => t.name == name && !t.destroyed) ?? CreateChild(parent, name);
        }

        static Component ComponentOf(GameObject go, Type t)
        {
            foreach (var c in go.components)
            {
                if (t.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return go.AddComponent(t);
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (var f in SerializedFields(from.GetType()))
                    {
                        f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            if (parent == null)
            {
                copy.inScene = true;
                roots.Add(copy);
            }
            else
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.active = source.active;
            copy.tag = source.tag;
            copy.lenient = source.lenient;
            map[source] = copy;
            var from = (RectTransform)source.transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.eulerAngles = from.eulerAngles;
            to.sizeDelta = from.sizeDelta;
            map[from] = to;
            for (int i = 1; i < source.components.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                copy.Attach(c);
                map[source.components[i]] = c;
            }
            foreach (var child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentT = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case string _:
                    return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
            }
            Type t = value.GetType();
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            if (t.IsClass && t.IsSerializable && !t.IsGenericType)
            {
                object copy = Activator.CreateInstance(t);
                foreach (var f in SerializedFields(t))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.Unlink();
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                DestroyComponent(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.awoken && !c.destroyed)
            {
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine() { owner = owner, body = body };
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext())
            {
                return;
            }
            r.waitFrame = int.MaxValue;
            r.waitTime = double.MaxValue;
            r.endOfFrame = false;
            if (r.body.Current is WaitForSeconds w)
            {
                r.waitTime = clock + w.seconds;
            }
            else if (r.body.Current is WaitForEndOfFrame)
            {
                r.endOfFrame = true;
                r.waitFrame = inStep ? frame : frame + 1;
            }
            else
            {
                // Unity waits for a yielded Coroutine or nested enumerator to finish; here any
                // yielded value other than the two wait types resumes on the next frame.
                r.waitFrame = frame + 1;
            }
            routines.Add(r);
        }

        internal static void Schedule(Component owner, float delay, Action action)
        {
            routines.Add(new Routine() { owner = owner, action = action, waitTime = clock + delay });
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && r.body != null);
        }

        // Coroutines stop when their object is destroyed or made inactive.
        internal static void PruneCoroutines()
        {
            routines.RemoveAll(r => r.owner.destroyed || (r.body != null && !r.owner.gameObject.activeInHierarchy));
        }

        static void RunDue(bool endOfFrame)
        {
            PruneCoroutines();
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.owner.destroyed || r.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (r.waitFrame <= frame || r.waitTime <= clock + 1e-6)
                {
                    if (r.action != null)
                    {
                        routines.Remove(r);
                        r.action();
                    }
                    else if (r.owner.gameObject.activeInHierarchy)
                    {
                        Advance(r);
                    }
                }
            }
        }

        static bool IsRunning(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static void Step(float dt)
        {
            // What a click or call asked for between frames happens as this frame begins.
            EndFrame();
            frame++;
            Time.deltaTime = dt;
            // No time scale applies here, unlike Unity's Time.timeScale: the clock and deltaTime
            // advance by exactly dt.
            clock += dt;
            inStep = true;
            try
            {
                bool more = true;
                while (more)
                {
                    more = false;
                    foreach (var go in AllObjects(true))
                    {
                        foreach (var c in go.components.ToArray())
                        {
                            if (c.awoken && !c.started && IsRunning(c))
                            {
                                c.started = true;
                                more = true;
                                Send(c, "Start");
                            }
                        }
                    }
                }
                foreach (var go in AllObjects(true))
                {
                    foreach (var c in go.components.ToArray())
                    {
                        if (c.started && IsRunning(c))
                        {
                            Send(c, "Update");
                        }
                    }
                }
                RunDue(false);
                RunDue(true);
            }
            finally
            {
                inStep = false;
                EndFrame();
            }
        }

        // Deferred destroys, then a pending scene load.
        static void EndFrame()
        {
            var doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var obj in doomed)
            {
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static void LoadNow(string name)
        {
            foreach (var root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            sceneName = name;
            if (sceneBuilders.TryGetValue(name, out Action builder))
            {
                // A scene name with no registered builder still loads here, leaving only the kept
                // roots, whereas Unity refuses to load a scene that is not in the build.
                builder();
            }
            Debug.Log("Scene: " + name);
        }

        internal static void RegisterScene(string name, Action builder)
        {
            sceneBuilders[name] = builder;
        }
    }

    /// <summary>
    /// Not part of the engine's API: what host/ and the tests use to play the engine's part.
    /// </summary>
    public static class EngineHost
    {
        public static void Reset()
        {
            World.Reset();
        }

        public static void Step(float dt)
        {
            World.Step(dt);
        }

        public static void RegisterScene(string name, Action builder)
        {
            World.RegisterScene(name, builder);
        }

        public static void LoadScene(string name)
        {
            World.LoadNow(name);
        }

        public static IList<GameObject> Roots
        {
            get { return World.roots.AsReadOnly(); }
        }

        /// <summary>A GameObject kept outside the scene: never awakened, updated or found.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>A lenient placeholder child, as the engine makes for prefab content not written.</summary>
        public static GameObject Placeholder(Transform parent, string name)
        {
            var go = new GameObject(name, false);
            go.lenient = true;
            go.transform.parentT = parent;
            parent.children.Add(go.transform);
            return go;
        }

        /// <summary>The animation clip's event: trigger sends message to the object after delay.</summary>
        public static void RegisterAnimationEvent(string trigger, string message, float delay)
        {
            World.animationEvents[trigger] = new KeyValuePair<string, float>(message, delay);
        }

        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return World.SerializedFields(type);
        }
    }
}
