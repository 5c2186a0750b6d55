/*
 * Base for enemy behaviour states: Awake fetches the Enemy on the same GameObject, Movement and
 * Rig forward to it, and subclasses override MinimumAlertLevel, which defaults to NotAlerted.
 */
using UnityEngine;

public abstract class EnemyState : MonoBehaviour
{
    protected Enemy _enemy;

    public EnemyMovement Movement
    {
        get
        {
            return _enemy.Movement;
        }
    }
    public EnemyRig Rig
    {
        get
        {
            return _enemy.Rig;
        }
    }
    public virtual AlertLevel MinimumAlertLevel
    {
        get
        {
            return AlertLevel.NotAlerted;
        }
    }

    private void Awake()
    {
        _enemy = GetComponent<Enemy>();
    }
}
