// Stand-in for UnityEngine.Resources (Unity engine): an asset at a load path is the JSON file
// Resources/<path>.json beside the build output, read into the asset type with JsonUtility.
// Art (sprites, textures, clips, materials) is a blank placeholder object of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset) && (type == null || type.IsInstanceOfType(asset))) return asset;
            asset = LoadFromFile(path, type);
            if (asset != null) loaded[path] = asset;
            return asset;
        }

        private static Object LoadFromFile(string path, Type type)
        {
            var file = Path.Combine(Root, path + ".json");
            // Sprites, textures, clips, materials and other art types give a blank placeholder
            // even when no file exists at that path, unlike Unity, which returns null for a path
            // it doesn't have.
            if (type != null && !typeof(ScriptableObject).IsAssignableFrom(type) && !typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
                return Placeholder(type, Path.GetFileName(path));
            if (!File.Exists(file)) return null;
            var json = File.ReadAllText(file);
            if (type == null)
            {
                var script = (string)JObject.Parse(json)["m_Script"] ?? Path.GetFileName(path);
                type = FindType(script);
                if (type == null) return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var asset = ScriptableObject.CreateInstance(type);
                asset.name = Path.GetFileName(path);
                JsonUtility.FromJsonOverwrite(json, asset);
                return asset;
            }
            var template = JsonUtility.ReadTemplate(JObject.Parse(json));
            return type == typeof(GameObject) ? (Object)template : template.GetComponent(type);
        }

        internal static Object Placeholder(Type type, string name)
        {
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        internal static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetTypes().FirstOrDefault(t => t.FullName == name)
                           ?? assembly.GetTypes().FirstOrDefault(t => t.Name == name);
                if (type != null) return type;
            }
            return null;
        }

        internal static void Clear() { loaded.Clear(); }
    }
}
