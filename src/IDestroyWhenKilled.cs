/// <summary>
/// Marks a MonoBehaviour whose GameObject is destroyed when the Health above it dies.
/// </summary>
public interface IDestroyWhenKilled
{
}
