/*
 * Property attribute that records a base Type given at construction and reads it back through
 * BaseType.
 */
namespace Utils
{
    using System;
    using UnityEngine;
#if UNITY_EDITOR
    using UnityEditor;
#endif

    public class TypeDropdownAttribute : PropertyAttribute
    {
        public TypeDropdownAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; private set; }
    }
}
