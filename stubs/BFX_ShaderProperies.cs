// Stand-in for the blood-effect asset's BFX_ShaderProperies: holds the forced shader time it is given.
using UnityEngine;

public class BFX_ShaderProperies : MonoBehaviour
{
    public bool ForceTime;
    public float ForcedTime;
}
