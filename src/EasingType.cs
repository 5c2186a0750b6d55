/// <summary>
/// Curves for Easing.Ease.
/// </summary>
public enum EasingType
{
    /// <summary>t: constant speed.</summary>
    Linear,
    /// <summary>t³: starts slow, ends fast.</summary>
    Cubic,
    /// <summary>Starts fast, overshoots past 1 by about 10%, then settles back to 1.</summary>
    BackOut,
}
