/*
 * Reacts to a projectile impact by spawning effects chosen by the hit object's layer. Layers in
 * ThingsThatSpawnBloodWhenHit can get back splatter, a world impact on whatever lies behind,
 * blood, and an enemy impact prefab. Other layers go to DoWorldImpact for a surface effect and, on
 * allowed layers, a bullet hole. Blood goes through PlayerManager.LocalPlayer.Camera.Blood, so a
 * local player must exist.
 */
using UnityEngine;

public class CreateEffectOnImpact : MonoBehaviour, IProjectileImpactListener
{
    [SerializeField]
    private GameObject _enemyImpactEffectPrefab;
    [SerializeField]
    private GameObject _impactEffectPrefab;
    [SerializeField]
    private GameObject _holeEffectPrefab;
    [SerializeField]
    private bool _spawnBlood;
    [SerializeField]
    private bool _spawnBackSplatter;
    [SerializeField]
    private bool _penetrateEnemies;
    
    private void DoWorldImpact(Vector3 position, Vector3 normal, int layer)
    {
        if (_impactEffectPrefab != null)
        {
            Instantiate(_impactEffectPrefab, position, Quaternion.LookRotation(normal));
        }
        if (_holeEffectPrefab != null)
        {
            if (GameManager.ThingsThatCanSpawnABulletHole.Contains(layer))
            {
                // The hole faces out along the normal, tilted 90 degrees about X and spun randomly
                // about its own axis so that neighbouring holes differ.
                Instantiate(_holeEffectPrefab, position, Quaternion.LookRotation(normal) * Quaternion.Euler(90f, 0f, 0f) * Quaternion.Euler(0f, Random.value * 360f, 0f));
            }
        }
    }
    
    public void OnProjectileImpact(Projectile projectile, GameObject impactObject, Vector3 impactPosition, Vector3 impactNormal, Vector3 impactDirection)
    {
        var impactLayer = impactObject.layer;
        if (GameManager.ThingsThatSpawnBloodWhenHit.Contains(impactLayer))
        {
            if (_spawnBackSplatter)
            {
                // Casts up to 10 units onward from the hit, along the bullet direction, to find a
                // surface behind it for the splatter.
                if (Physics.Raycast(new Ray(impactPosition, impactDirection), out RaycastHit backHit, 10f, GameManager.ThingsBloodSplatterCanHit))
                {
                    PlayerManager.LocalPlayer.Camera.Blood.SpawnBackSplatter(backHit.point, impactDirection, backHit.normal);
                }
            }
            if (_penetrateEnemies)
            {
                // Uses the same ray, this time against surfaces that take dust, so the surface
                // behind the enemy gets marked as if the bullet passed through.
                if (Physics.Raycast(new Ray(impactPosition, impactDirection), out RaycastHit nextHit, 10f, GameManager.ThingsThatSpawnDustWhenHit))
                {
                    DoWorldImpact(nextHit.point, nextHit.normal, nextHit.collider.gameObject.layer);
                }
            }
            if (_spawnBlood)
            {
                // Spawns two bursts: one along the travel direction and one along the surface
                // normal.
                PlayerManager.LocalPlayer.Camera.Blood.SpawnBlood(impactPosition, impactDirection);
                PlayerManager.LocalPlayer.Camera.Blood.SpawnBlood(impactPosition, impactNormal);
            }
            if (_enemyImpactEffectPrefab != null)
            {
                Instantiate(_enemyImpactEffectPrefab, impactPosition, Quaternion.LookRotation(impactNormal));
            }
        }
        else
        {
            DoWorldImpact(impactPosition, impactNormal, impactObject.layer);
        }
    }
}
