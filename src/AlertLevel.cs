/// <summary>
/// How aware an enemy is of the player, in rising order. Calm, Investigate and Attack are the names
/// callers raise alerts with, and share the values of NotAlerted, Curious and Alerted.
/// </summary>
public enum AlertLevel
{
    NotAlerted = 0,
    Calm = NotAlerted,
    Curious = 1,
    Investigate = Curious,
    Alerted = 2,
    Attack = Alerted,
}
