/*
 * Pushes the rigidbody with force 20 along RandomUtils.OnUnitCircleOnPlane(Vector3.up) at Start,
 * then repeats the push through InvokeRandomly with the arguments 2 and 3.
 */
using GS.Components;
using UnityEngine;

public class LampSwinger : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Rigidbody>().AddForce(RandomUtils.OnUnitCircleOnPlane(Vector3.up) * 20);

        this.InvokeRandomly(() =>
        {
            GetComponent<Rigidbody>().AddForce(RandomUtils.OnUnitCircleOnPlane(Vector3.up) * 20);
        }, 2, 3);
    }
}
