using UnityEngine;

public class PickupSpawner : MonoBehaviour
{
    /// <summary>
    /// Inspector settings: the prefab to spawn and the respawn time.
    /// </summary>
    [SerializeField]
    private GameObject _prefab;

    [SerializeField]
    private float _respawnTime;

    private GameObject _spwanedObject;
    private float _respawnTimer;

    private void OnDrawGizmosSelected()
    {

    }
}
