/*
 * Caches its Rigidbody and parent Enemy in Awake, and forwards every collision it receives to
 * Enemy.OnPartCollision.
 */
using UnityEngine;

[SelectionBase]
public class EnemyPart : MonoBehaviour
{
    public Rigidbody Body
    {
        get { return _body; }
    }
    
    public Enemy Enemy
    {
        get { return _enemy; }
    }

    private Enemy _enemy;
    private Rigidbody _body;

    private void Awake()
    {
        _body = GetComponent<Rigidbody>();
        _enemy = GetComponentInParent<Enemy>();
    }
    
    void OnCollisionEnter(Collision collision)
    {
        _enemy.OnPartCollision(collision, this);
    }
}
