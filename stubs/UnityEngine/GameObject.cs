// Stand-in for Unity's GameObject: components, activation, layer and tag.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal Transform tf;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool active)
        {
            this.name = name;
            this.active = active;
            tf = (Transform)Attach(transformType);
            Engine.Objects.Add(this);
        }

        public Transform transform => tf;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tf.parent is null || tf.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform replaces the object's Transform, keeping its place and children.
                if (type.IsInstanceOfType(tf)) return tf;
                var old = tf;
                tf = (Transform)Activator.CreateInstance(type, true);
                tf.go = this;
                components[0] = tf;
                old.destroyed = true;
                tf.TakeOver(old);
                return tf;
            }
            var c = Attach(type);
            if (c is Behaviour b) Engine.Refresh(b);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(tf, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> l)
        {
            if (!inactive && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components) if (c is T x) l.Add(x);
            foreach (var child in t.children) Collect(child, inactive, l);
        }

        /// <summary>Finds an active object by name (a path with '/' walks down from a root object).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in Engine.Objects)
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1 && (!name.StartsWith("/") || go.tf.parent is null)) return go;
                if (parts.Length == 2 && (!name.StartsWith("/") || go.tf.parent is null))
                {
                    var t = go.tf.Find(parts[1]);
                    if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
    }
}
