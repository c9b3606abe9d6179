// Stand-in for how Unity finds and calls script messages by name: the most derived method of that
// name on the object's class or its bases, whatever its access, taking no argument or one (any
// further parameters keep their defaults).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        private static MethodInfo[] Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] methods;
            if (cache.TryGetValue(key, out methods)) return methods;
            methods = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Skip(1).All(p => p.HasDefaultValue)).ToArray();
                if (declared.Length > 0)
                {
                    methods = declared;
                    break;
                }
            }
            cache[key] = methods;
            return methods;
        }

        private static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            if (value != null)
            {
                MethodInfo withArg = methods.FirstOrDefault(m => m.GetParameters().Length >= 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
                if (withArg != null) return withArg;
            }
            MethodInfo noArg = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (noArg != null) return noArg;
            return methods.FirstOrDefault(m => m.GetParameters().Length >= 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType || m.GetParameters()[0].HasDefaultValue : false));
        }

        // Calls the message; returns whether the object has it.
        internal static bool Send(object target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            Call(target, Pick(methods, value), value, name);
            return true;
        }

        internal static object Invoke(object target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return null;
            return Call(target, Pick(methods, value), value, name);
        }

        private static object Call(object target, MethodInfo method, object value, string name)
        {
            if (method == null) return null;
            try
            {
                ParameterInfo[] ps = method.GetParameters();
                object[] args = null;
                if (ps.Length > 0)
                {
                    args = ps.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
                    if (value != null) args[0] = value;
                }
                return method.Invoke(target, args);
            }
            catch (Exception e)
            {
                Object o = target as Object;
                Engine.ReportException(e, target.GetType().Name + "." + name + (o != null ? " on " + o.name : ""));
                return null;
            }
        }
    }
}
