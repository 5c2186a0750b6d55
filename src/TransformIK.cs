/*
 * Smooths a Transform toward target positions and rotations. Each UpdateTarget call stores the
 * target, moves the cached current value toward it with Approach or SlerpApproach at
 * ApproachSpeed, and writes the result to the Transform. The cache starts at default values, so
 * UpdateCurrent should sync it from the Transform before first use. RootHasMoved shifts current
 * and target together.
 */
using UnityEngine;

public class TransformIK
{
    public Transform Transform;
    
    public Vector3 CurrentPosition;
    public Vector3 TargetPosition;
    
    public Quaternion CurrentRotation;
    public Quaternion TargetRotation;
    
    public float ApproachSpeed = 40f;
    
    public TransformIK(Transform t)
    {
        Transform = t;
    }

    public void UpdateTargetPosition(Vector3 targetPosition)
    {
        TargetPosition = targetPosition;
        
        CurrentPosition = CurrentPosition.Approach(TargetPosition, ApproachSpeed);
        Transform.position = CurrentPosition;
    }
    
    public void UpdateTargetRotation(Quaternion targetRotation)
    {
        TargetRotation = targetRotation;
        
        CurrentRotation = CurrentRotation.SlerpApproach(TargetRotation, ApproachSpeed);
        Transform.rotation = CurrentRotation;
    }
    
    public void UpdateCurrent()
    {
        CurrentPosition = Transform.position;
        CurrentRotation = Transform.rotation;
    }
    
    public void RootHasMoved(Vector3 translation, Quaternion rotation)
    {
        CurrentPosition += translation;
        // Applies the rotation on the right, in the frame of the current rotation.
        CurrentRotation *= rotation;
        
        TargetPosition += translation;
        TargetRotation *= rotation;
    }
}
