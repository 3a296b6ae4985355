// Stand-in for Unity's UnityEngine core (not available here): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_Id = ++s_NextId;
        string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public int GetInstanceID() => m_Id;
        public override string ToString() => $"{name} ({GetType().Name})";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => m_Id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) EngineLoop.s_PendingDestroy.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject go: go.DestroyNow(); break;
                case Component c: c.gameObject.RemoveComponent(c); break;
                default:
                    EngineLoop.Send(obj, "OnDisable");
                    EngineLoop.Send(obj, "OnDestroy");
                    obj.m_Destroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        /// <summary>
        /// Only components are searched, and only those on objects active in the hierarchy. A
        /// GameObject or ScriptableObject type therefore gives an empty array here, while Unity
        /// also returns loaded GameObjects and ScriptableObjects of that type.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.s_Components.OfType<T>().Where(c => c && (c as Component).gameObject.activeInHierarchy).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object =>
            (T)Clone(original, parent, false, t => { t.position = position; t.rotation = rotation; });

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent = null) =>
            Instantiate<Object>(original, position, rotation, parent);

        public static Object Instantiate(Object original, Transform parent = null, bool worldPositionStays = false) =>
            Clone(original, parent, worldPositionStays, null);

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                // Every instance field declared below ScriptableObject is copied as a shared
                // reference, including private and non-serialized ones. Unity's Instantiate copies
                // only serialized fields and gives the clone its own lists, arrays and
                // serializable objects.
                foreach (var f in Fields(so.GetType(), typeof(ScriptableObject)))
                    f.SetValue(copy, f.GetValue(so));
                copy.m_Name = so.m_Name + "(Clone)";
                EngineLoop.Send(copy, "Awake");
                EngineLoop.Send(copy, "OnEnable");
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            var rt = root.transform;
            if (parent != null)
            {
                if (worldPositionStays)
                {
                    var t = srcGo.transform;
                    rt.SetParent(parent, false);
                    rt.position = t.position;
                    rt.rotation = t.rotation;
                }
                else rt.SetParent(parent, false);
            }
            place?.Invoke(rt);
            foreach (var go in map.Values.OfType<GameObject>())
                go.m_Building = false;
            if (root.activeInHierarchy) root.Activate(true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name) { m_Building = true, layer = src.layer, tag = src.tag };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            var st = src.transform;
            if (st is RectTransform) go.AddComponent<RectTransform>();
            var t = go.transform;
            map[st] = t;
            t.CopyLocal(st);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                if (c is Behaviour b) ((Behaviour)clone).m_Enabled = b.m_Enabled;
                map[c] = clone;
            }
            foreach (var child in st.m_Children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static readonly Assembly s_StubAssembly = typeof(Object).Assembly;
        static readonly Type[] s_BaseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (var t = type; t != null && t != stop && Array.IndexOf(s_BaseTypes, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // Unity copies serialized fields of scripts (public or [SerializeField]); built-in (stand-in) components keep all their state.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType(), typeof(Object)))
            {
                bool builtIn = f.DeclaringType.Assembly == s_StubAssembly;
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (!builtIn && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !builtIn && !Serializable(f.FieldType)) continue;
                f.SetValue(dst, CloneValue(f.GetValue(src), map, builtIn, 0));
            }
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) ||
            t.IsArray && Serializable(t.GetElementType()) ||
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]) ||
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface;

        static object CloneValue(object v, Dictionary<Object, Object> map, bool builtIn, int depth)
        {
            switch (v)
            {
                // A null field of a [Serializable] class type stays null in the copy here, while
                // Unity's serializer gives such a field a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, builtIn, depth), i);
                    return arr;
                case IDictionary d when builtIn:
                    var dict = (IDictionary)Activator.CreateInstance(d.GetType());
                    foreach (DictionaryEntry e in d) dict[e.Key] = CloneValue(e.Value, map, true, depth);
                    return dict;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CloneValue(e, map, builtIn, depth));
                    return list;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 8 || !t.IsDefined(typeof(SerializableAttribute), false) || builtIn) return v;
            // The copy keeps the value's runtime type. Unity serializes a plain field (one without
            // [SerializeReference]) by its declared type, so a derived instance would come back as
            // the base type.
            var copy = Activator.CreateInstance(t, true);
            foreach (var f in Fields(t, typeof(object)))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(copy, CloneValue(f.GetValue(v), map, false, depth + 1));
            return copy;
        }
    }
}
