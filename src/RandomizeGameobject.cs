using UnityEngine;

/// <summary>
/// Picks exactly one game object from its array of options on Start.
/// </summary>
public class RandomizeGameObject : MonoBehaviour
{
    [SerializeField] private GameObject[] _options;

    private void Start()
    {
        // The upper bound is exclusive, so every option can be picked and exactly one stays
        // active.
        int index = Random.Range(0, _options.Length);

        for (int i = 0; i < _options.Length; i++)
        {
            _options[i].SetActive(i == index);
        }
    }
}
