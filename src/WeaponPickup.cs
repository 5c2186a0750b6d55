/*
 * Makes this object an IPickupable; OnPickedUp receives the Player that picked it up.
 */
using UnityEngine;

public class WeaponPickup : MonoBehaviour, IPickupable {
    public void OnPickedUp(Player player) {
        
    }
}
