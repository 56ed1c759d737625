// Part of the UnityEngine stand-in: finds and calls Unity's messages (Awake, Start, Update,
// OnTriggerEnter, ...) on a behaviour, as Unity does, whatever their access modifier.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo[]> cache = new ConcurrentDictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            return cache.GetOrAdd((type, name), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var methods = t.GetMethods(Flags).Where(m => m.Name == key.Item2 && !m.IsGenericMethodDefinition).ToArray();
                    if (methods.Length > 0) return methods;
                }
                return new MethodInfo[0];
            });
        }

        // Calls a message on a data asset (ScriptableObject's Awake/OnEnable).
        internal static void SendToAsset(ScriptableObject asset, string name)
        {
            for (var t = asset.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var method = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(asset, null);
                return;
            }
        }

        // Calls the message with the arguments it takes (none, or the given ones), and returns what it returned.
        internal static object Send(Component target, string name, object[] args)
        {
            foreach (var method in Find(target.GetType(), name))
            {
                var parameters = method.GetParameters();
                object[] callArgs;
                if (parameters.Length == 0) callArgs = null;
                else if (args != null && parameters.Length == args.Length &&
                         parameters.Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok)) callArgs = args;
                else continue;
                try
                {
                    return method.Invoke(target, callArgs);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    return null;
                }
            }
            return null;
        }
    }
}
