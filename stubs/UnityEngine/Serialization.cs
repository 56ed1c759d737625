// Part of the UnityEngine stand-in (Unity's serializer, as a fully wired scene would give its
// fields): null serialized fields of a newly added game component get Unity's defaults, engine
// component fields a child object holding that component, and game component fields the scene's
// instance of that type once the scene is built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Serialization
    {
        private const int MaxDepth = 7;
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        internal static bool IsEngineType(Type type) { return type.Assembly == EngineAssembly; }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized) continue;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    yield return field;
                }
            }
        }

        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type != typeof(string)
                   && type.GetCustomAttribute<SerializableAttribute>() != null && !typeof(Delegate).IsAssignableFrom(type);
        }

        // A new object of a serialized class: through its parameterless constructor, or, as Unity
        // does for a class without one, with no constructor run.
        internal static object Create(Type type)
        {
            var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        // Unity's defaults for the null fields of a component of the game (engine components set their own).
        internal static void ApplyDefaults(Component component)
        {
            if (IsEngineType(component.GetType())) return;
            FillDefaults(component, component.gameObject, 0);
        }

        // Unity's defaults for a plain serialized object (data read from JSON): no objects are made.
        internal static void FillDefaults(object target) { FillDefaults(target, null, 0); }

        private static void FillDefaults(object target, GameObject owner, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var field in SerializedFields(target.GetType()))
            {
                var value = field.GetValue(target);
                var type = field.FieldType;
                if (value == null)
                {
                    // A field hidden from the inspector can't have been wired there: no object is made for it.
                    value = DefaultValue(type, field.Name, field.GetCustomAttribute<HideInInspector>() == null ? owner : null, depth);
                    if (value != null) field.SetValue(target, value);
                    continue;
                }
                if (value is IList list && !(value is Array))
                {
                    foreach (var item in list)
                        if (item != null && IsSerializableClass(item.GetType())) FillDefaults(item, null, depth + 1);
                }
                else if (value is Array array)
                {
                    foreach (var item in array)
                        if (item != null && IsSerializableClass(item.GetType())) FillDefaults(item, null, depth + 1);
                }
                else if (IsSerializableClass(type)) FillDefaults(value, null, depth + 1);
            }
        }

        private static object DefaultValue(Type type, string fieldName, GameObject owner, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (owner != null && type == typeof(GameObject))
            {
                var child = new GameObject(fieldName);
                child.transform.SetParent(owner.transform, false);
                return child;
            }
            if (owner != null && typeof(Component).IsAssignableFrom(type) && IsEngineType(type) && !type.IsAbstract)
            {
                var child = new GameObject(fieldName);
                child.transform.SetParent(owner.transform, false);
                return child.AddComponent(type);
            }
            if (IsSerializableClass(type))
            {
                var value = Create(type);
                FillDefaults(value, null, depth + 1);
                return value;
            }
            return null;
        }

        // After a scene is built: null fields of a game component type get the scene's instance of that type.
        internal static void WireSceneReferences(IEnumerable<Component> components)
        {
            foreach (var component in components)
            {
                if (component.isDestroyed || IsEngineType(component.GetType())) continue;
                foreach (var field in SerializedFields(component.GetType()))
                {
                    var type = field.FieldType;
                    if (!typeof(Component).IsAssignableFrom(type) || IsEngineType(type)) continue;
                    if (!Object.IsNull(field.GetValue(component) as Object)) continue;
                    var found = EngineLoop.FindObjects(type, true).FirstOrDefault();
                    if (found != null) field.SetValue(component, found);
                }
            }
        }

        // In a prefab: null fields of a game component type point at the prefab's own component of that type.
        public static void WireTemplate(GameObject template)
        {
            foreach (var component in template.GetComponentsInChildren<Component>(true)) WireTemplateReferences(component, template);
        }

        private static void WireTemplateReferences(Component component, GameObject template)
        {
            if (IsEngineType(component.GetType())) return;
            foreach (var field in SerializedFields(component.GetType()))
            {
                var type = field.FieldType;
                if (!typeof(Component).IsAssignableFrom(type) || IsEngineType(type)) continue;
                if (!Object.IsNull(field.GetValue(component) as Object)) continue;
                var found = template.GetComponentInChildren(type, true);
                if (found != null) field.SetValue(component, found);
            }
        }

        // Stand-in only: an inactive template object (a prefab) holding the given components.
        public static GameObject CreateTemplate(string name, IEnumerable<Type> componentTypes)
        {
            var go = new GameObject(name, false) { isTemplate = true };
            go.SetActive(false);
            foreach (var type in componentTypes) go.AddComponent(type);
            return go;
        }
    }
}
