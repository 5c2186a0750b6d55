using System;

/// <summary>
/// A set of ScriptableEnum values edited as one inspector field.
/// </summary>
[Serializable]
public class ScriptableEnumMask<T> where T : ScriptableEnum
{
}
