// Stand-in for UnityEngine.GameObject (Unity engine): components, active state with
// OnEnable/OnDisable, tags, Find, and the scene that the object belongs to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string sceneName;
        internal bool isTemplate;

        internal bool inTemplate { get { return transform.root.gameObject.isTemplate; } }
        private bool active = true;
        private readonly Transform ownTransform;

        /// <summary>
        /// Any string can be set as the tag here; Unity throws a UnityException when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub; in Unity a new GameObject gets a
            // plain Transform.
            ownTransform = new RectTransform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            sceneName = SceneManagement.SceneManager.CurrentSceneName;
            if (register) EngineLoop.Register(this);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !active) return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || isDestroyed) return;
            bool wasActive = activeInHierarchy;
            active = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) EngineLoop.HierarchyActiveChanged(this, nowActive);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return transform;
            // RequireComponent attributes are not read here, so no required component is added
            // along with this one; Unity adds them automatically.
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            components.Add(component);
            Serialization.ApplyDefaults(component);
            EngineLoop.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.isDestroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return ComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components)
                if (!c.isDestroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (var child in transform.children.ToList())
                foreach (var c in child.gameObject.ComponentsInChildren(type, includeInactive))
                    yield return c;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            return GetComponentsInParent(type, false).FirstOrDefault();
        }

        internal Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    result.AddRange(t.gameObject.GetComponents(type));
            return result.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var go in EngineLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    if (go.transform.parent == null && name.StartsWith(go.name + "/"))
                    {
                        var found = go.transform.Find(name.Substring(go.name.Length + 1));
                        if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }
}
