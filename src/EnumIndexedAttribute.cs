using System;
using UnityEngine;

/// <summary>
/// Marks an array whose elements are indexed by the values of an enum, so the inspector can label
/// each element with its enum name. It has no effect at runtime.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumIndexedAttribute : PropertyAttribute
{
    public EnumIndexedAttribute(Type enumType)
    {
    }
}
