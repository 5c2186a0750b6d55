/*
 * Bobs the mesh vertically on a sine wave scaled by 0.01.
 */
using UnityEngine;

public class AmmoCounterBullet : MonoBehaviour
{
    [SerializeField] private Transform _meshTransform;

    private float _seed;

    private void Start()
    {
        // A random phase offset keeps neighbouring icons bobbing out of step.
        _seed = Random.value * 1000f;
        Update();
    }

    private void Update()
    {
        _meshTransform.localPosition = Vector3.zero.WithY(MathUtils.NormalizedSin(Time.time * 1f + _seed) * 0.01f);
    }
}
