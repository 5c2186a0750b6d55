/// <summary>
/// Applied by Pickup to the player that touched it.
/// </summary>
public interface IPickupable
{
    void OnPickedUp(Player player);
}
