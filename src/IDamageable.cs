/// <summary>
/// Told how much damage the Health on this object or a parent has just taken.
/// </summary>
public interface IDamageable
{
    void OnDamageTaken(int amount);
}
