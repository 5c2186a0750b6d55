/// <summary>
/// Told when the Health on this object or a parent reaches zero.
/// </summary>
public interface IKillable
{
    void OnDeath();
}
