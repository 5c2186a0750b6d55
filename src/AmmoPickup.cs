/*
 * Calls ReplenishAmmo on the player's weapon when picked up, but only if a weapon is held and that
 * weapon requires ammo.
 */
using UnityEngine;

public class AmmoPickup : MonoBehaviour, IPickupable
{
    public void OnPickedUp(Player player)
    {
        if (player.HasWeapon && player.Weapon.RequiresAmmo)
        {
            player.Weapon.AmmoStorage.ReplenishAmmo();
        }
    }
}
