/*
 * Finds the concrete types in the assembly that contains Reflect which derive from or implement a
 * given type, and can return their full names. Interfaces, abstract classes and the given type
 * itself are always excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Utils
{
    /// <summary>
    /// Reflection utilities.
    /// </summary>
    public static class Reflect
    {
        public static IEnumerable<Type> AllTypesFrom<T>(bool checkInterfaces = false)
        {
            return AllTypesFrom(typeof(T), checkInterfaces);
        }

        public static IEnumerable<Type> AllTypesFrom(Type type, bool checkInterfaces = false)
        {
            // Only this one assembly is scanned, so types defined in other assemblies are never
            // returned.
            Assembly assembly = Assembly.GetAssembly(typeof(Reflect));

            // Where is lazy, so the filter runs again each time the result is enumerated.
            return assembly.GetTypes().Where((Type t) =>
            {
                if (t.IsInterface || 
                    t.IsAbstract || 
                    t == type)
                {
                    return false;
                }

                if (checkInterfaces)
                {
                    foreach (var intType in t.GetInterfaces())
                    {
                        if (type.IsAssignableFrom(intType))
                        {
                            return true;
                        }
                    }
                }

                return type.IsAssignableFrom(t);
            });
        }

        public static IEnumerable<string> AllTypeStringsFrom<T>(bool checkInterfaces = false)
        {
            return AllTypeStringsFrom(typeof(T), checkInterfaces);
        }

        public static IEnumerable<string> AllTypeStringsFrom(Type type, bool checkInterfaces = false)
        {
            var types = AllTypesFrom(type, checkInterfaces);
            // Copying into a list runs the lazy query once, so the returned names are fixed.
            List<string> typeNames = new List<string>();
            
            foreach (var t in types)
            {
                typeNames.Add(t.FullName);
            }

            return typeNames;
        }
    }
}
