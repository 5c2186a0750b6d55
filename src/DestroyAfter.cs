/*
 * Counts _time down each frame and destroys the GameObject once it reaches zero or below.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
    [SerializeField]
    private float _time;

    private void Update()
    {
        _time -= Time.deltaTime;
        if (_time <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
