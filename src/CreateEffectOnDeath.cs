/*
 * Spawns the effect prefab at this object's position, with a random rotation, when OnDeath runs.
 */
using UnityEngine;

public class CreateEffectOnDeath : MonoBehaviour, IKillable
{
    [SerializeField]
    private GameObject _effectPrefab;
    
    public void OnDeath()
    {
        Instantiate(_effectPrefab, transform.position, Random.rotation);
    }
}
