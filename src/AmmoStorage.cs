/*
 * Keeps an ammo count: full at _maxAmmo on Awake, minus one per ConsumeAmmo unless InfiniteAmmo is
 * on, and refilled by ReplenishAmmo.
 */
using UnityEngine;

public class AmmoStorage : MonoBehaviour {

    [SerializeField]
    private int _maxAmmo = 10;

    private int _currentAmmo;

    public bool HasAmmo => _currentAmmo > 0;
    public int CurrentAmmo => _currentAmmo;

    private void Awake() {
        _currentAmmo = _maxAmmo;
    }

    public void ConsumeAmmo() {
        if (!Cheats.Instance.InfiniteAmmo) {
            _currentAmmo--;
        }
    }

    public void ReplenishAmmo() {
        OnAmmoRecieved(_maxAmmo);
    }

    private void OnAmmoRecieved(int amount) {
        // Capped at _maxAmmo, so with a max of 10 and 3 left, adding 10 gives 10, not 13.
        _currentAmmo = Mathf.Min(_maxAmmo, _currentAmmo + amount);
    }
}
