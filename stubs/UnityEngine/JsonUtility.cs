// Stand-in for UnityEngine.JsonUtility (Unity engine), through Newtonsoft.Json with Unity's
// rules: public and [SerializeField] fields of [Serializable] types, no properties, lists
// replaced on overwrite. A field of an asset type in a data file holds a Resources path (data
// assets) or a name (art, a blank placeholder); a prefab field holds {"name", "components"},
// made into an inactive template object (see ReadTemplate). In a prefab's own fields, a path
// names one of the prefab's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // prefab: the template whose components' fields are read, whose objects a path in them names.
        private static JsonSerializerSettings Settings(bool pretty, Transform prefab = null)
        {
            return new JsonSerializerSettings
            {
                Context = new StreamingContext(StreamingContextStates.All, prefab),
                ContractResolver = UnityContractResolver.Instance,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Formatting = pretty ? Formatting.Indented : Formatting.None,
                Converters = { new UnityObjectConverter() }
            };
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, obj.GetType(), Settings(prettyPrint));
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var value = JsonConvert.DeserializeObject(json, type, Settings(false));
            if (value != null) Serialization.FillDefaults(value);
            return value;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) { FromJsonOverwrite(json, objectToOverwrite, null); }

        private static void FromJsonOverwrite(string json, object objectToOverwrite, Transform prefab)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings(false, prefab));
            Serialization.FillDefaults(objectToOverwrite);
        }

        // A prefab in a data file: {"name", "tag", "localPosition", "components": ["Type" or {"type", "fields"}], "children": [prefab...]},
        // made into an inactive template whose null fields of the game's component types point at
        // the template's own component of that type. The fields are read once all its objects are
        // made, so that a path in them (e.g. "SuvSuspension1") names one of its objects, which
        // Instantiate copies with the prefab.
        internal static GameObject ReadTemplate(JObject prefab)
        {
            var fields = new List<(Component, string)>();
            var template = BuildPrefabObject(prefab, null, fields);
            foreach (var (component, json) in fields) FromJsonOverwrite(json, component, template.transform);
            Serialization.WireTemplate(template);
            return template;
        }

        private static GameObject BuildPrefabObject(JObject prefab, Transform parent, List<(Component, string)> fields)
        {
            // A child named like the object that the serializer made for a field is that object.
            var name = (string)prefab["name"] ?? "GameObject";
            var go = parent == null ? Serialization.CreateTemplate((string)prefab["name"] ?? "Prefab", new Type[0]) : parent.Find(name)?.gameObject ?? new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.tag = (string)prefab["tag"] ?? go.tag;
            if (prefab["localPosition"] is JObject position) go.transform.localPosition = position.ToObject<Vector3>();
            foreach (var entry in prefab["components"] as JArray ?? new JArray())
            {
                var typeName = entry.Type == JTokenType.String ? (string)entry : (string)entry["type"];
                var type = Resources.FindType(typeName);
                if (type == null) throw new ArgumentException("Unknown component type in prefab: " + typeName);
                var component = go.GetComponent(type) ?? go.AddComponent(type);
                if (entry.Type == JTokenType.Object && entry["fields"] is JObject values) fields.Add((component, values.ToString()));
            }
            foreach (var child in prefab["children"] as JArray ?? new JArray())
                BuildPrefabObject((JObject)child, go.transform, fields);
            return go;
        }

        private class UnityContractResolver : DefaultContractResolver
        {
            internal static readonly UnityContractResolver Instance = new UnityContractResolver();

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Serialization.SerializedFields(objectType).Where(f => IsSerializableType(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null && !objectType.IsValueType)
                    contract.DefaultCreator = () => Serialization.Create(objectType);
                return contract;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            private static bool IsSerializableType(Type type)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return true;
                if (typeof(Object).IsAssignableFrom(type)) return true;
                if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(type.GetGenericArguments()[0]);
                if (type.IsValueType) return type.GetCustomAttribute<SerializableAttribute>() != null;
                return Serialization.IsSerializableClass(type);
            }
        }

        private class UnityObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override bool CanRead { get { return true; } }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.Null) return null;
                if (token.Type == JTokenType.String)
                {
                    var text = (string)token;
                    if (typeof(ScriptableObject).IsAssignableFrom(objectType)) return Resources.Load(text, objectType);
                    if (typeof(GameObject).IsAssignableFrom(objectType) || typeof(Component).IsAssignableFrom(objectType))
                    {
                        var own = (serializer.Context.Context as Transform)?.Find(text);
                        if (own != null) return objectType == typeof(GameObject) ? own.gameObject : (object)own.gameObject.GetComponent(objectType);
                        return Resources.Load(text, objectType);
                    }
                    // Art: the one asset of that name, as every reference to an asset in Unity.
                    return Resources.Load(text, objectType);
                }
                if (token is JObject prefab && (typeof(GameObject).IsAssignableFrom(objectType) || typeof(Component).IsAssignableFrom(objectType)))
                {
                    var template = ReadTemplate(prefab);
                    if (objectType == typeof(GameObject)) return template;
                    return template.GetComponent(objectType) ?? template.AddComponent(objectType);
                }
                return null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var o = value as Object;
                if (Object.IsNull(o)) writer.WriteNull();
                else writer.WriteValue(o.name);
            }
        }
    }
}
