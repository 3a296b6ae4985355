// Stand-in for Unity's AssetBundle (not available here): a bundle file is JSON text,
//   [ { "name": "Icon", "type": "UnityEngine.Sprite" }, { "name": "Cfg", "type": "SomeData", "fields": { "speed": 2 } } ]
// each entry an asset of that type (full type name) with those serialized fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly List<Object> m_Assets = new List<Object>();
        bool m_Unloaded;

        internal static AssetBundle Parse(string json)
        {
            var bundle = new AssetBundle();
            using var doc = JsonDocument.Parse(json);
            foreach (var entry in doc.RootElement.EnumerateArray())
            {
                var typeName = entry.GetProperty("type").GetString();
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                           ?? throw new Exception("Unknown asset type " + typeName);
                var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
                if (entry.TryGetProperty("fields", out var fields)) JsonUtility.FromJsonOverwrite(fields.GetRawText(), asset);
                asset.name = entry.GetProperty("name").GetString();
                bundle.m_Assets.Add(asset);
            }
            return bundle;
        }

        public T[] LoadAllAssets<T>() where T : Object => m_Unloaded ? new T[0] : m_Assets.OfType<T>().ToArray();

        // Loaded assets stay usable after Unload(false); Unload(true) destroys them too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var asset in m_Assets) DestroyImmediate(asset);
            m_Unloaded = true;
        }
    }
}
