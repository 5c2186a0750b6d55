using UnityEngine;

/// <summary>
/// Base for enum-like assets. The values of a type T are the assets of T in the Resources folder
/// named after the type in the plural, e.g. Resources/TutorialPrompts/; each value is named by its
/// asset.
/// </summary>
public abstract class ScriptableEnum : ScriptableObject
{
    public static T[] GetValues<T>() where T : ScriptableEnum
    {
        return Resources.LoadAll<T>(typeof(T).Name + "s");
    }

    /// <summary>
    /// The value whose asset has this exact name, or null when there is none.
    /// </summary>
    public static T GetValue<T>(string name) where T : ScriptableEnum
    {
        var values = GetValues<T>();
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].name == name)
            {
                return values[i];
            }
        }
        return null;
    }
}
