// Stand-in for the Unity engine, written for this project: Unity's messages (Awake, Start, Update,
// OnEnable, ...) found by name and called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Finds and calls the messages by name, private ones too, declared in the class or its bases;
    // an exception is logged and the caller goes on, as in Unity.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == argCount || (count == 0 && found == null))
                    {
                        found = m;
                        if (count == argCount)
                        {
                            break;
                        }
                    }
                }
            }
            cache[key] = found;
            return found;
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), message, args.Length);
            if (method != null)
            {
                Call(target, method, method.GetParameters().Length == 0 ? null : args);
            }
        }

        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target as Object);
                return null;
            }
        }
    }
}
