/*
 * An inspector attribute that records a base Type, which a property drawer can read through
 * BaseType.
 */
using System;
using UnityEngine;

namespace Utils
{
    public class WeakResourceAttribute : PropertyAttribute 
    {
        public WeakResourceAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; private set; }
    }
}
