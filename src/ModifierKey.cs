using System;

/// <summary>
/// Modifier keys held with another key; either the left or the right key counts.
/// </summary>
[Flags]
public enum ModifierKey
{
    None = 0,
    Shift = 1,
    Control = 2,
    Alt = 4,
}
