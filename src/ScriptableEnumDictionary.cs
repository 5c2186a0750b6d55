using System.Collections.Generic;

/// <summary>
/// A value per ScriptableEnum value. Reading a value that was never set gives the default.
/// </summary>
public class ScriptableEnumDictionary<TEnum, TValue> where TEnum : ScriptableEnum
{
    private readonly Dictionary<TEnum, TValue> _values = new Dictionary<TEnum, TValue>();

    public TValue this[TEnum key]
    {
        get
        {
            return _values.TryGetValue(key, out var value) ? value : default(TValue);
        }
        set
        {
            _values[key] = value;
        }
    }
}
