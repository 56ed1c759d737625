// Part of the UnityEngine stand-in (Unity engine's player loop): keeps the live objects, calls
// the life-cycle messages, runs coroutines and Invoke, destroys objects at the end of a frame.
// RunFrame(seconds) is the stand-in-only call that advances one frame; the host and tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object target, float due)> pendingDestroys = new List<(Object, float)>();
        private static List<Component> deferredAwake;

        internal static void Register(GameObject go) { gameObjects.Add(go); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            return gameObjects.Where(g => !g.isDestroyed && !g.inTemplate).ToList();
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.components)
                    if (!c.isDestroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // Objects made while a scene is built wake up together once it is built and wired.
        internal static void BeginDeferredAwake() { deferredAwake = new List<Component>(); }

        internal static List<Component> EndDeferredAwake()
        {
            var list = deferredAwake;
            deferredAwake = null;
            return list;
        }

        internal static void WakeUp(IEnumerable<Component> components)
        {
            foreach (var c in components.ToList())
            {
                if (c.isDestroyed || !c.gameObject.activeInHierarchy) continue;
                if (c is MonoBehaviour mb) Activate(mb);
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb) behaviours.Add(mb);
            if (deferredAwake != null && !component.gameObject.inTemplate)
            {
                deferredAwake.Add(component);
                return;
            }
            if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy) Activate(behaviour);
        }

        private static void Activate(MonoBehaviour mb)
        {
            if (!mb.awakeCalled)
            {
                mb.awakeCalled = true;
                Messages.Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.isDestroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnEnable", null);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (deferredAwake != null && active) return;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.isDestroyed) continue;
                if (active) Activate(mb);
                else if (mb.awakeCalled)
                {
                    if (mb.enabled) Messages.Send(mb, "OnDisable", null);
                    mb.StopAllCoroutines();
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, active);
        }

        internal static void BehaviourEnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (!(behaviour is MonoBehaviour mb)) return;
            if (enabled) Activate(mb);
            else if (mb.awakeCalled) Messages.Send(mb, "OnDisable", null);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add((target, Time.time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target.isDestroyed) return;
            switch (target)
            {
                case GameObject go:
                    foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                    bool wasActive = go.activeInHierarchy;
                    foreach (var c in go.components.ToList())
                    {
                        if (c is MonoBehaviour mb && mb.awakeCalled)
                        {
                            if (wasActive && mb.enabled) Messages.Send(mb, "OnDisable", null);
                            Messages.Send(mb, "OnDestroy", null);
                        }
                        DestroyComponent(c);
                    }
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    go.isDestroyed = true;
                    gameObjects.Remove(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component component:
                    if (component is MonoBehaviour behaviour && behaviour.awakeCalled)
                    {
                        if (behaviour.isActiveAndEnabled) Messages.Send(behaviour, "OnDisable", null);
                        Messages.Send(behaviour, "OnDestroy", null);
                    }
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                    break;
                default:
                    target.isDestroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                behaviours.Remove(mb);
            }
            c.isDestroyed = true;
        }

        // Destroys every root object of the scene that is being left, except those kept with DontDestroyOnLoad.
        internal static void UnloadScene()
        {
            foreach (var go in gameObjects.ToList())
            {
                if (go.isDestroyed || go.isTemplate || go.transform.parent != null) continue;
                if (go.sceneName == SceneManagement.SceneManager.DontDestroyOnLoadSceneName) continue;
                DestroyNow(go);
            }
        }

        private static void ForEachActive(Action<MonoBehaviour> action)
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.isDestroyed || !mb.isActiveAndEnabled) continue;
                action(mb);
            }
        }

        // Advances the engine by one frame of the given (unscaled) length in seconds.
        public static void RunFrame(float seconds)
        {
            Time.Advance(seconds);
            SceneManagement.SceneManager.ProcessPendingLoad();
            ForEachActive(mb =>
            {
                if (mb.startCalled) return;
                mb.startCalled = true;
                if (Messages.Send(mb, "Start", null) is IEnumerator routine) mb.StartCoroutine(routine);
            });
            // FixedUpdate runs exactly once per frame here whenever time is not frozen, whatever
            // the frame length; Unity calls it zero or more times per frame, one call for each
            // fixed time step that has passed.
            if (Time.timeScale > 0f) ForEachActive(mb => Messages.Send(mb, "FixedUpdate", null));
            ForEachActive(mb => { if (mb.startCalled) Messages.Send(mb, "Update", null); });
            UnitySynchronizationContext.ExecuteTasks();
            foreach (var mb in behaviours.ToList()) if (!mb.isDestroyed) mb.RunInvokes();
            foreach (var mb in behaviours.ToList())
                foreach (var c in mb.coroutines.ToList()) c.Step();
            ForEachActive(mb => { if (mb.startCalled) Messages.Send(mb, "LateUpdate", null); });
            foreach (var mb in behaviours.ToList())
                foreach (var c in mb.coroutines.ToList()) c.Step(true);
            // Due destroys run only after the end-of-frame coroutines in this stub; Unity carries
            // out a delayed Destroy after the Update loop and before rendering, so before those
            // coroutines resume.
            foreach (var entry in pendingDestroys.ToList())
            {
                if (entry.due > Time.time) continue;
                pendingDestroys.Remove(entry);
                DestroyNow(entry.target);
            }
        }

        // Runs frames of the given length until the given (unscaled) time has passed.
        public static void Run(float seconds, float frame = 0.05f)
        {
            for (float passed = 0f; passed < seconds - 1e-4f; passed += frame) RunFrame(Math.Min(frame, seconds - passed));
        }

        // Sends a message such as OnTriggerEnter or OnCollisionEnter to every behaviour of an object.
        public static void SendMessageToObject(GameObject target, string message, object argument)
        {
            if (Object.IsNull(target) || !target.activeInHierarchy) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
            {
                // Disabled behaviours get no message here; Unity also sends trigger and collision
                // messages to disabled MonoBehaviours.
                if (!mb.isActiveAndEnabled) continue;
                if (Messages.Send(mb, message, argument == null ? null : new[] { argument }) is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        // Stand-in only: the player leaves and closes the application, as Unity tells it on a phone:
        // OnApplicationFocus(false), OnApplicationPause(true), OnApplicationQuit to every behaviour,
        // then every object is destroyed (OnDisable, OnDestroy).
        public static void Quit()
        {
            foreach (var message in new[] { ("OnApplicationFocus", (object)false), ("OnApplicationPause", true), ("OnApplicationQuit", null) })
                foreach (var mb in behaviours.ToList())
                    if (!mb.isDestroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, message.Item1, message.Item2 == null ? null : new[] { message.Item2 });
            foreach (var go in gameObjects.ToList())
                if (!go.isDestroyed && go.transform.parent == null) DestroyNow(go);
        }

        // Drops every object and pending work: a fresh engine (tests start from here).
        public static void Reset()
        {
            foreach (var go in gameObjects.ToList())
            {
                foreach (var c in go.components) c.isDestroyed = true;
                go.isDestroyed = true;
            }
            gameObjects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            deferredAwake = null;
            UnitySynchronizationContext.Clear();
            Time.Reset();
            Resources.Clear();
            SceneManagement.SceneManager.Reset();
        }
    }
}
