/*
 * Draws the local player's remaining ammo as a row of pooled bullet icons. The row is rebuilt
 * every frame from the current weapon's ammo count.
 */
using UnityEngine;

public class AmmoCounter : MonoBehaviour
{
    [SerializeField] private GameObject _bulletPrototype;

    private ChildPool<AmmoCounterBullet> _bullets;

    private void Start()
    {
        _bullets = new ChildPool<AmmoCounterBullet>(_bulletPrototype, 20);
    }

    private void Update()
    {
        if (PlayerManager.LocalPlayer.Health.IsDead)
        {
            gameObject.SetActive(false);
        }

        // Each frame the row is rebuilt between BeginAdding and EndAdding, with one Add per round.
        // Weapons that are null or need no ammo add none.
        _bullets.BeginAdding();
        var currentWeapon = PlayerManager.LocalPlayer.Weapon;
        if (currentWeapon != null && currentWeapon.RequiresAmmo)
        {
            for (int i = 0; i < currentWeapon.AmmoStorage.CurrentAmmo; i++)
            {
                var bullet = _bullets.Add();
                // Icons sit 0.035 apart along local X, so round i=2 lands at x=0.07.
                bullet.transform.localPosition = new Vector3(i * 0.035f, 0f, 0f);
                bullet.transform.localScale = _bulletPrototype.transform.localScale;
            }
        }
        _bullets.EndAdding();
    }
}
