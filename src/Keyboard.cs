using UnityEngine;

public static class Keyboard
{
    public static bool GetKeyDown(KeyCode key)
    {
        return Input.GetKeyDown(key);
    }

    /// <summary>
    /// True on the frame the key goes down while exactly these modifiers are held: with None, a key
    /// pressed with Shift does not count.
    /// </summary>
    public static bool GetCombinationDown(ModifierKey modifiers, KeyCode key)
    {
        return Input.GetKeyDown(key) && GetHeldModifiers() == modifiers;
    }

    private static ModifierKey GetHeldModifiers()
    {
        var held = ModifierKey.None;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            held |= ModifierKey.Shift;
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            held |= ModifierKey.Control;
        }
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            held |= ModifierKey.Alt;
        }
        return held;
    }
}
