/*
 * Keeps the list of enemies that Enemy registers into and raises alerts on them. Each frame,
 * enemies below Alerted that can see the local player's camera position are alerted to it.
 * AlertEnemies raises enemies within a radius of a point, and in the same room network, to a given
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyManager : SingletonBehaviour<EnemyManager>
{
    public List<Enemy> AllEnemies
    {
        get { return _allEnemies; }
    }
    
    private List<Enemy> _allEnemies = new List<Enemy>();
    private NavMeshPath _path;
    
    protected override void Awake()
    {
        base.Awake();
        _path = new NavMeshPath();
    }
    
    private void Update()
    {
        var playerPosition = PlayerManager.LocalPlayer.Camera.transform.position;
        for (int i = 0; i < _allEnemies.Count; i++)
        {
            // Enemies that are already alerted skip the raycast in CanSee.
            if (_allEnemies[i].AlertLevel >= AlertLevel.Alerted)
                continue;
            
            if (_allEnemies[i].CanSee(playerPosition))
            {
                _allEnemies[i].OnAlerted(playerPosition, AlertLevel.Alerted);
            }
        }
    }
    
    public void RegisterEnemy(Enemy enemy)
    {
        _allEnemies.Add(enemy);
    }
    
    public void DeregisterEnemy(Enemy enemy)
    {
        _allEnemies.Remove(enemy);
    }
    
    public void AlertEnemies(Vector3 point, float distance, AlertLevel newAlertLevel)
    {
        // Calm never raises anyone, so the loop is skipped.
        if (newAlertLevel == AlertLevel.Calm)
            return;
        
        for (int i = 0; i < _allEnemies.Count; i++)
        {
            // Skips enemies already at or above the level, before any distance or network check.
            if (_allEnemies[i].AlertLevel >= newAlertLevel)
                continue;
            
            var enemyDistance = Vector3.SqrMagnitude(_allEnemies[i].transform.position - point);
            // Compares squared distance with the squared radius, avoiding a square root; for
            // example, radius 5 allows a squared distance up to 25.
            if (enemyDistance > distance * distance)
                continue;

            if (!SingletonBehaviour<RoomManager>.Instance.ArePointsInSameNetwork(_allEnemies[i].transform.position, point))
                continue;

            _allEnemies[i].OnAlerted(point, newAlertLevel);
        }
    }
}
