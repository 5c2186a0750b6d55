/*
 * Fully restores the collecting player's health when its Pickup is taken.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour, IPickupable
{
    public void OnPickedUp(Player player)
    {
        player.Health.FullyRestore();
    }
}
