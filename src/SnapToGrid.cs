/*
 * In the editor, while selected, rounds position and scale and forces Y to the set height and
 * scale.
 */
using UnityEngine;

public class SnapToGrid : MonoBehaviour
{
    [SerializeField] private float _height;
    [SerializeField] private float _yScale = 1f;

    private void OnDrawGizmosSelected()
    {
        transform.position = transform.position.Rounded().WithY(_height);
        transform.localScale = transform.localScale.Rounded().WithY(_yScale);
    }
}
