// Stand-in for Unity's JsonUtility (not available here): public and [SerializeField] fields, written with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// A list or array passed in is written here as a JSON array, while Unity's ToJson does not
        /// support a top-level array.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : ToNode(obj)?.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint }) ?? "{}";

        /// <summary>
        /// Unity's FromJson does not accept a type derived from UnityEngine.Object, such as a
        /// MonoBehaviour or ScriptableObject, and throws an ArgumentException; this stub creates
        /// one. Unity also does not support a top-level array or primitive, which this stub reads.
        /// </summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            return string.IsNullOrEmpty(json) ? null : FromNode(JsonNode.Parse(json), type);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            ReadFields(JsonNode.Parse(json) as JsonObject, objectToOverwrite);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() :
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static JsonNode ToNode(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when v.GetType().IsPrimitive: return JsonValue.Create(c.ToDecimal(null));
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
                case IList list when ElementType(v.GetType()) != null:
                    var arr = new JsonArray();
                    foreach (var e in list) arr.Add(ToNode(e));
                    return arr;
            }
            var node = new JsonObject();
            foreach (var f in Fields(v.GetType()))
                if (ElementType(f.FieldType) != null || f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) ||
                    f.FieldType.IsValueType || f.FieldType.IsDefined(typeof(SerializableAttribute), false))
                    node[f.Name] = f.FieldType == typeof(string) || f.GetValue(v) != null ? ToNode(f.GetValue(v)) : ElementType(f.FieldType) != null ? new JsonArray() : new JsonObject();
            return node;
        }

        static void ReadFields(JsonObject node, object target)
        {
            if (node == null) return;
            foreach (var f in Fields(target.GetType()))
                if (node.TryGetPropertyValue(f.Name, out var n) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(target, FromNode(n, f.FieldType, f.GetValue(target)));
        }

        static object FromNode(JsonNode n, Type t, object existing = null)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValue<string>();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t.IsPrimitive) return Convert.ChangeType(t == typeof(bool) ? n.GetValue<bool>() : (object)n.GetValue<decimal>(), t, CultureInfo.InvariantCulture);
            var et = ElementType(t);
            if (et != null)
            {
                var items = (JsonArray)n;
                var list = t.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = FromNode(items[i], et);
                    else list.Add(FromNode(items[i], et));
                return list;
            }
            var obj = existing ?? Activator.CreateInstance(t, true);
            ReadFields(n as JsonObject, obj);
            return obj;
        }
    }
}
