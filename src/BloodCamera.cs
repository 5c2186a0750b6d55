/*
 * Spawns blood effects at hit points. SpawnBlood instantiates prefabs from BloodFX, drawn through
 * a shuffle bag built in Awake, so Awake must run before any call. SpawnBackSplatter places a
 * randomly scaled and turned copy of BloodAttach. GetNearestObject finds the transform closest to
 * a point among a hit object and its children.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BloodCamera : MonoBehaviour
{
    public bool InfiniteDecal;
    public Light DirLight;
    public GameObject BloodAttach;
    public GameObject[] BloodFX;
    
    private ShuffleBag<GameObject> _effectBag;
    
    private void Awake()
    {
        _effectBag = new ShuffleBag<GameObject>(BloodFX);
    }
    
    public void SpawnBlood(Vector3 position, Vector3 direction)
    {
        // The yaw comes from the direction's XZ part, plus 180. For example, direction (0,0,1)
        // gives atan2(0,1) = 0, so angle is 180, and the effect spawns at yaw 270 after the extra
        // 90 below.
        var angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + 180;
        var fx = Instantiate(_effectBag.GetNext(), position, Quaternion.Euler(0f, angle + 90, 0f));
        var settings = fx.GetComponent<BFX_BloodSettings>();
        settings.FreezeDecalDisappearance = InfiniteDecal;
        settings.LightIntensityMultiplier = 1f;
        settings.AnimationSpeed = 2;
        settings.GroundHeight = 0f;
        settings.DecalRenderinMode = BFX_BloodSettings._DecalRenderinMode.AlwaysTextureAlpha;
        
        // With InfiniteDecal set, nothing here destroys the instance; otherwise it is removed
        // after 20 seconds.
        if (!InfiniteDecal)
            Destroy(fx, 20f);
    }
    
    public void SpawnBackSplatter(Vector3 point, Vector3 direction, Vector3 surfaceNormal)
    {
        var attach = Instantiate(BloodAttach);
        var trfm = attach.transform;
        
        trfm.position = point;
        // Gives a uniform scale between 2.25 and 3.6 (0.75×3 to 1.2×3).
        trfm.localScale = Vector3.one * Random.Range(0.75f, 1.2f) * 3f;
        // Aligns the splatter's forward with the travel direction, then tilts it 90 degrees about
        // X.
        trfm.rotation = Quaternion.LookRotation(direction) * Quaternion.Euler(90, 0, 0);
        
        var setter = attach.GetComponentInChildren<BFX_ShaderProperies>();
        setter.ForceTime = true;
        setter.ForcedTime = Random.Range(0.05f, 0.2f);
        // Only the child that holds the shader properties gets the random spin about Y; the root
        // keeps the rotation set above.
        setter.transform.localRotation = Quaternion.Euler(0, Random.value * 360, 0);
    }
    
    private Transform GetNearestObject(Transform hit, Vector3 hitPos)
    {
        // Candidates 100 units or more from hitPos are ignored, so the result is null when nothing
        // is closer than that.
        var minDistance = 100f;
        Transform closestObject = null;

        foreach (var trans in hit.GetComponentsInChildren<Transform>())
        {
            var curDistance = Vector3.Distance(trans.position, hitPos);
            if (curDistance >= minDistance)
                continue;

            minDistance = curDistance;
            closestObject = trans;
        }
        
        var hitDistance = Vector3.Distance(hit.position, hitPos);
        if (hitDistance < minDistance)
        {
            minDistance = hitDistance;
            closestObject = hit;
        }

        return closestObject;
    }
}
