// Part of the UnityEngine stand-in (Object.Instantiate): a new object of the same components,
// with their serialized field values copied and references inside the copied hierarchy pointed
// at the copies, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var map = new Dictionary<object, object>();
                // This stub copies every non-readonly field, serialized or not, whereas Unity
                // copies only the serialized fields when it instantiates a ScriptableObject.
                CopyFields(original, copy, map, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var objectMap = new Dictionary<object, object>();
            var clone = CloneHierarchy(go, objectMap);
            clone.name = go.name + "(Clone)";
            foreach (var pair in objectMap.ToList())
                if (pair.Key is Component source) CopyFields(source, pair.Value, objectMap, IsEngine(source));

            var t = clone.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent != null && worldPositionStays)
            {
                t.position = go.transform.position;
                t.rotation = go.transform.rotation;
            }

            var created = objectMap.Values.OfType<Component>().ToList();
            foreach (var c in created) EngineLoop.ComponentAdded(c);
            return original is GameObject ? (Object)clone : (Object)objectMap[original];
        }

        private static bool IsEngine(Component c) { return Serialization.IsEngineType(c.GetType()); }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf && !source.isTemplate) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            EngineLoop.Register(copy);
            foreach (var component in source.components)
            {
                if (component is Transform || component.isDestroyed) continue;
                var c = (Component)Activator.CreateInstance(component.GetType(), true);
                c.Attach(copy);
                copy.components.Add(c);
                map[component] = c;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> FieldsToCopy(Type type, bool allFields)
        {
            if (!allFields) return Serialization.SerializedFields(type);
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsLiteral));
            return fields;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, bool allFields)
        {
            if (source is Transform) return;
            if (source is Behaviour sourceBehaviour) ((Behaviour)target).enabled = sourceBehaviour.enabled;
            foreach (var field in FieldsToCopy(source.GetType(), allFields))
                field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object unityObject)
            {
                object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            // This stub gives a UnityEvent a new empty instance, so its listeners are lost,
            // whereas Unity copies the serialized persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(type);
            if (depth > 7) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (Serialization.IsSerializableClass(type))
            {
                var copy = Serialization.Create(type);
                // This stub copies every non-readonly field of the nested class, including private
                // fields without SerializeField, which Unity does not copy.
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsInitOnly) field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }
}
