/*
 * Moves an enemy on the NavMesh at walk or run speed and feeds its speed to the rig each frame.
 * Run and Walk set a path only when it fully reaches the target; otherwise the agent stops.
 * OnDeath disables the agent.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyMovement : MonoBehaviour, IKillable
{
    [SerializeField]
    private float _walkSpeed;
    
    [SerializeField]
    private float _runSpeed;
    
    private NavMeshAgent _nav;
    private NavMeshPath _path;
    private EnemyRig _rig;

    private void Awake()
    {
        _nav = GetComponent<NavMeshAgent>();
        _rig = GetComponentInChildren<EnemyRig>();
        _path = new NavMeshPath();
    }

    private void Update()
    {
        // Passes speed relative to run speed, so 1 means a full run; for example, walk 2 and run 5
        // gives 0.4 while walking.
        _rig.SetMoveSpeed(_nav.velocity.magnitude / _runSpeed);
    }
    
    public void Run(Vector3 target)
    {
        Move(target, _runSpeed);
    }

    public void Walk(Vector3 target)
    {
        Move(target, _walkSpeed);
    }
    
    public void LookAt(Vector3 point)
    {
        // Rotates the whole transform, including pitch when the point is above or below.
        transform.rotation = transform.rotation.SlerpApproach(Quaternion.LookRotation(transform.position.To(point).normalized), 3f);
    }

    private void Move(Vector3 target, float speed)
    {
        // A partial or invalid path stops the agent rather than moving it toward the nearest
        // reachable point.
        if (_nav.CalculatePath(target, _path) && _path.status == NavMeshPathStatus.PathComplete)
        {
            _nav.speed = speed;
            _nav.isStopped = false;
            
            _nav.SetPath(_path);
        }
        else
        {
            _nav.isStopped = true;
        }
    }
    
    public void Stop()
    {
        _nav.isStopped = true;
    }
    
    public void OnDeath()
    {
        _nav.enabled = false;
    }
}
