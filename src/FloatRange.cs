using System;
using UnityEngine;

/// <summary>
/// An inspector range of floats.
/// </summary>
[Serializable]
public struct FloatRange
{
    [SerializeField]
    private float _min;

    [SerializeField]
    private float _max;

    public float ChooseRandom()
    {
        return UnityEngine.Random.Range(_min, _max);
    }
}
