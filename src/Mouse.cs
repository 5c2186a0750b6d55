using UnityEngine;

public static class Mouse
{
    /// <summary>
    /// Mouse buttons by the engine's button numbers. LeftMouse and RightMouse are other names for
    /// Left and Right.
    /// </summary>
    public enum Button
    {
        Left = 0,
        Right = 1,
        Middle = 2,
        LeftMouse = Left,
        RightMouse = Right,
    }

    public static bool GetButtonDown(Button button)
    {
        return Input.GetMouseButtonDown((int)button);
    }

    public static bool GetButtonUp(Button button)
    {
        return Input.GetMouseButtonUp((int)button);
    }
}
