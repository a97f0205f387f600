// Stand-in for the Unity engine (not the real engine): objects, components and the transform
// hierarchy, as the game's scripts use them. World.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objName = string.Empty;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return World.Instantiate(original, parent);
        }

        public static void Destroy(Object obj)
        {
            World.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            World.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            // Unity keeps only root objects and warns for any other; this stub marks the root of
            // the target's hierarchy instead.
            go.transform.Root().gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Unity returns the name followed by the type in brackets; this stub returns the name
        /// alone.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        // A placeholder stands for prefab content that is not written: it adds what is asked of it.
        internal bool lenient;
        internal bool inScene;
        internal bool keepOnLoad;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new RectTransform());
            this.inScene = inScene;
            if (inScene)
            {
                World.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return active && (p == null ? inScene : p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Unity sends OnEnable or OnDisable on this change; this stub sends neither.
            active = value;
            if (value)
            {
                World.Activate(this);
            }
            else
            {
                World.PruneCoroutines();
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            World.Activate(this);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            // Unity returns null for a missing component; here a lenient placeholder adds one
            // instead.
            if (lenient && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                return (T)(object)AddComponent(typeof(T));
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = FindInChildren<T>(this);
            if (found == null && lenient)
            {
                return GetComponent<T>();
            }
            return found;
        }

        private static T FindInChildren<T>(GameObject go)
        {
            if (!go.active)
            {
                return default(T);
            }
            foreach (var c in go.components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            foreach (var child in go.transform.children)
            {
                T t = FindInChildren<T>(child.gameObject);
                if (t != null)
                {
                    return t;
                }
            }
            return default(T);
        }

        // Active scene objects only.
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole, whereas Unity reads it as a path through
            // the hierarchy.
            foreach (var go in World.AllObjects(true))
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool filled;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        /// <summary>
        /// Setting this in Unity sends OnEnable or OnDisable; here it only flips the flag.
        /// </summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            World.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            World.Schedule(this, time, () => World.Send(this, methodName));
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentT; }
        }

        public Vector3 position
        {
            // Only parent offsets add up, while Unity also applies each parent's rotation and
            // scale.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal Transform Root()
        {
            return parentT == null ? this : parentT.Root();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Unlink();
            if (p == null)
            {
                go.inScene = true;
                World.roots.Add(go);
            }
            else
            {
                parentT = p;
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            World.Activate(go);
        }

        internal void Unlink()
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT = null;
            }
            else
            {
                World.roots.Remove(go);
                go.inScene = false;
            }
        }

        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child; a lenient object here adds
            // placeholders named Child0, Child1 and so on until the index exists.
            while (go.lenient && children.Count <= index)
            {
                World.CreateChild(this, "Child" + children.Count);
            }
            return children[index];
        }

        // Child names, with '/' between levels.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.children.Find(t => t.name == part && !t.destroyed);
                if (next == null && current.go.lenient)
                {
                    next = World.CreateChild(current, part);
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parentT != null ? parentT.children : null;
            if (list != null)
            {
                list.Remove(this);
                list.Add(this);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    // Every transform is a RectTransform, this game being all UI. No layout engine runs.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            // Unity derives this from pivot and anchors; here the pivot is taken as centred, so
            // sizeDelta (200, 100) gives x -100, y -50, width 200, height 100.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public sealed class Coroutine
    {
    }
}
