/*
 * Keeps a static list of enabled spawn points, added in OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    private static List<SpawnPoint> _spawnPoints = new List<SpawnPoint>();

    public static List<SpawnPoint> GetAllSpawnPoints()
    {
        // This returns a copy, so callers can change it without touching the registry.
        return new List<SpawnPoint>(_spawnPoints);
    }

    private void OnEnable()
    {
        _spawnPoints.Add(this);
    }

    private void OnDisable()
    {
        _spawnPoints.Remove(this);
    }

    private void OnDrawGizmos()
    {
    }
}
