// Stand-in for Unity's UnityEngine core (not available here): only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_DontDestroyOnLoad, m_Building;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            EngineLoop.s_GameObjects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, while Unity keeps a layer in the range 0 to 31 and reports an
        /// error for a value outside it.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (!m_Building && was != activeInHierarchy) Activate(!was);
        }

        // this object's activeInHierarchy turned to `on`: Awake/OnEnable or OnDisable down the active part of the tree
        internal void Activate(bool on)
        {
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed || activeInHierarchy != on) continue;
                if (on && !c.m_Awoken)
                {
                    c.m_Awoken = true;
                    EngineLoop.Send(c, "Awake");
                }
                if (c is Behaviour b && b.m_Enabled && !c.m_Destroyed) EngineLoop.Send(c, on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.gameObject.Activate(on);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            EngineLoop.s_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// A type marked DisallowMultipleComponent is added again here even when one is already
        /// present, while Unity refuses the second one and logs an error.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.m_Types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!m_Building && activeInHierarchy)
            {
                c.m_Awoken = true;
                EngineLoop.Send(c, "Awake");
                if (c is Behaviour b && b.m_Enabled && !c.m_Destroyed) EngineLoop.Send(c, "OnEnable");
            }
            return c;
        }

        Transform ReplaceTransform(Type type)
        {
            var old = m_Transform;
            if (old.GetType() == type) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = this;
            t.CopyLocal(old);
            t.m_Parent = old.m_Parent;
            if (t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
            t.m_Children.AddRange(old.m_Children);
            foreach (var child in t.m_Children) child.m_Parent = t;
            m_Components[m_Components.IndexOf(old)] = t;
            EngineLoop.s_Components[EngineLoop.s_Components.IndexOf(old)] = t;
            old.m_Destroyed = true;
            return m_Transform = t;
        }

        internal void RemoveComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Behaviour b && b.m_Enabled && c.m_Awoken && activeInHierarchy) EngineLoop.Send(c, "OnDisable");
            if (c.m_Awoken) EngineLoop.Send(c, "OnDestroy");
            c.m_Destroyed = true;
            m_Components.Remove(c);
            EngineLoop.s_Components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            bool active = activeInHierarchy;
            m_Transform.m_Parent?.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
            Teardown(active);
        }

        void Teardown(bool active)
        {
            foreach (var c in m_Components.ToArray())
                if (active && c is Behaviour b && b.m_Enabled && c.m_Awoken) EngineLoop.Send(c, "OnDisable");
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Awoken) EngineLoop.Send(c, "OnDestroy");
                c.m_Destroyed = true;
                EngineLoop.s_Components.Remove(c);
            }
            foreach (var child in m_Transform.m_Children.ToArray())
                child.gameObject.Teardown(active && child.gameObject.m_ActiveSelf);
            m_Destroyed = true;
            EngineLoop.s_GameObjects.Remove(this);
        }

        IEnumerable<Component> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in m_Components) yield return c;
            foreach (var child in m_Transform.m_Children)
                foreach (var c in child.gameObject.Tree(includeInactive)) yield return c;
        }

        IEnumerable<Component> Parents(bool includeInactive)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.m_Components) yield return c;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false) => Parents(includeInactive).OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in m_Components.ToArray())
                if (!c.m_Destroyed) EngineLoop.Send(c, methodName, value);
        }
    }
}
