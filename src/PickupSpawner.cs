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

    private GameObject _spawnedObject;
    private float _respawnTimer;

    private void Update()
    {
        // The first pickup spawns at once; after one is taken the next waits the respawn time.
        if (_spawnedObject == null)
        {
            _respawnTimer -= Time.deltaTime;
            if (_respawnTimer <= 0f)
            {
                _spawnedObject = Instantiate(_prefab, transform.position, transform.rotation);
                _respawnTimer = _respawnTime;
            }
        }
    }

    private void OnDrawGizmosSelected()
    {

    }
}
