/*
 * Bobs the pickup 0.1 units above and below its placement point and spins it 20 degrees a second.
 * When a layer 10 collider enters its trigger, every IPickupable on the object is applied to the
 * owning Player, if one is found, and the pickup is destroyed either way.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    private Vector3 _startingPosition;
    private IPickupable[] _pickupables;

    void Awake()
    {
        _startingPosition = transform.position;
        _pickupables = GetComponents<IPickupable>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = _startingPosition.PlusY(Mathf.Sin(Time.time * 3f) * 0.1f);
        transform.Rotate(Vector3.up, Time.deltaTime * 20f);
    }

    private void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.layer == 10)
        {
            var player = collider.gameObject.GetComponentInParent<Player>();
            if(player != null)
            {
                for (int i = 0; i < _pickupables.Length; i++)
                {
                    _pickupables[i].OnPickedUp(player);
                }
            }

            Destroy(gameObject);
        }
    }
}
