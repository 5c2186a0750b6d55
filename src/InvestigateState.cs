/*
 * Walks each frame toward the point set by Setup, which stays Vector3.zero until Setup is called.
 */
using UnityEngine;

public class InvestigateState : EnemyState
{
    protected Vector3 _target;

    public void Setup(Vector3 target)
    {
        _target = target;
    }

    public override AlertLevel MinimumAlertLevel => AlertLevel.Curious;

    void Update()
    {
        Movement.Walk(_target);
    }
}
