// Stand-in for Unity's Resources folder and prefab instancing (the Unity engine is not available here):
// assets are files under <output>/Resources, and a prefab is a JSON tree of the stand-in's own (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault()
                    : null;
                asset = file == null ? null : FromFile(file, type);
                if (asset != null)
                {
                    loaded[key] = asset;
                }
            }
            return asset;
        }

        /// <summary>Every asset of that type in the folder and its subfolders, by file name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.Combine(path, Path.GetRelativePath(dir, f)))
                .Select(f => Load<T>(Path.ChangeExtension(f, null).Replace('\\', '/')))
                .Where(a => a != null).ToArray();
        }

        private static Object FromFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file);
            if (type == typeof(GameObject))
            {
                // A prefab asset here is a GameObject built from the JSON tree, and its component
                // members are set from JSON values by reflection. Unity instead loads its own
                // serialized prefab asset.
                return ext == ".json" ? Prefab.Build(JObject.Parse(File.ReadAllText(file)), null, null, true) : null;
            }
            if (type == typeof(TextAsset))
            {
                return ext == ".json" || ext == ".txt" ? new TextAsset { name = name, text = File.ReadAllText(file) } : null;
            }
            // Audio clips and sprites come back as empty objects that carry only the file's name,
            // whatever the file holds. Unity loads the clip's audio data and the sprite's texture.
            if (type == typeof(AudioClip) || type == typeof(Sprite))
            {
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            return null;
        }
    }

    /// <summary>
    /// Builds objects from a prefab node: {"name", "active", "tag", "position", "rotation", "scale",
    /// "components": [{"type": "TypeName", "field": value, ...}], "children": [...]}.
    /// </summary>
    internal static class Prefab
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// The whole tree is built before any script wakes; then Awake and OnEnable run for the active part.
        /// A copy of a live object takes that object's name, tag, active flag and transform.
        /// </summary>
        internal static GameObject Build(JObject node, Transform parent, GameObject like, bool asset = false)
        {
            Host.building++;
            GameObject go;
            try
            {
                go = Create(node, asset);
                // A copy is rebuilt from the JSON the original was built from, so component values
                // changed at run time are not carried over. Only the name, tag, active flag and
                // transform come from the live object. Unity's Instantiate copies the live
                // component values.
                if (like != null)
                {
                    go.name = like.name + "(Clone)";
                    go.tag = like.tag;
                    go.SetActive(like.activeSelf);
                    go.transform.localScale = like.transform.localScale;
                    if (parent == null)
                    {
                        go.transform.position = like.transform.position;
                        go.transform.rotation = like.transform.rotation;
                    }
                    else
                    {
                        go.transform.localPosition = like.transform.localPosition;
                        go.transform.localRotation = like.transform.localRotation;
                    }
                }
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
            }
            finally
            {
                Host.building--;
            }
            if (go.activeInHierarchy)
            {
                Host.Activate(go);
            }
            return go;
        }

        private static GameObject Create(JObject node, bool asset)
        {
            var go = new GameObject((string)node["name"], asset) { source = node };
            go.tag = (string)node["tag"] ?? "Untagged";
            go.SetActive((bool?)node["active"] ?? true);
            go.transform.localPosition = node["position"] is JArray p ? Vector(p) : Vector3.zero;
            go.transform.localRotation = node["rotation"] is JArray r ? Quaternion.Euler(Vector(r)) : Quaternion.identity;
            go.transform.localScale = node["scale"] is JArray s ? Vector(s) : Vector3.one;
            foreach (JObject c in node["components"] ?? new JArray())
            {
                Component component = go.AddComponent(Find((string)c["type"]));
                foreach (JProperty field in c.Properties().Where(f => f.Name != "type"))
                {
                    Set(component, field.Name, field.Value);
                }
            }
            foreach (JObject child in node["children"] ?? new JArray())
            {
                Create(child, asset).transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static Vector3 Vector(JArray a) => new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0);

        private static Type Find(string typeName)
        {
            if (!types.TryGetValue(typeName, out Type type))
            {
                type = Search(typeName) ?? LoadReferences() ?? Search(typeName)
                    ?? throw new InvalidOperationException("Prefab component type not found: " + typeName);
                types[typeName] = type;
            }
            return type;
        }

        private static Type Search(string typeName) => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));

        /// <summary>Loads the assemblies the loaded ones refer to (a prefab may name a type of one not used yet).</summary>
        private static Type LoadReferences()
        {
            foreach (AssemblyName reference in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetReferencedAssemblies()).ToList())
            {
                Assembly.Load(reference);
            }
            return null;
        }

        private static void Set(Component component, string member, JToken value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = component.GetType();
            PropertyInfo property = type.GetProperty(member, flags);
            FieldInfo field = property == null ? type.GetField(member, flags) : null;
            Type target = property?.PropertyType ?? field?.FieldType
                ?? throw new InvalidOperationException(type.Name + " has no member " + member);
            object converted;
            if (target == typeof(Vector3))
            {
                converted = Vector((JArray)value);
            }
            else if (target == typeof(Vector2))
            {
                converted = new Vector2((float)value[0], (float)value[1]);
            }
            else if (target == typeof(Color))
            {
                converted = new Color((float)value[0], (float)value[1], (float)value[2], value.Count() > 3 ? (float)value[3] : 1);
            }
            else
            {
                converted = value.ToObject(target);
            }
            if (property != null)
            {
                property.SetValue(component, converted);
            }
            else
            {
                field.SetValue(component, converted);
            }
        }
    }
}
