// Stand-in for the blood-effect asset's BFX_BloodSettings: holds the settings it is given; draws no blood.
using UnityEngine;

public class BFX_BloodSettings : MonoBehaviour
{
    public enum _DecalRenderinMode
    {
        AlwaysTextureAlpha
    }

    public float AnimationSpeed = 1f;
    public float GroundHeight;
    public float LightIntensityMultiplier = 1f;
    public bool FreezeDecalDisappearance;
    public _DecalRenderinMode DecalRenderinMode;
}
