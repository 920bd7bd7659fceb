/*
 * Trigger sphere that forwards anything entering it to the Pickup in the same hierarchy.
 */
using D2.Inventory.Blueprinting;
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/Pickups/Zone")]
    [RequireComponent (typeof (SphereCollider))]
    [RequireComponent (typeof (Rigidbody))]
    public class PickupZone : MonoBehaviour
    {
        private Pickup pickup;
        
        void Awake()
        {
            // The Pickup is searched for from the root, and the sphere radius is doubled once on
            // wake.
            pickup = transform.root.GetComponentInChildren<Pickup>();
            
            ((SphereCollider)collider).radius *= 2;
        }

        void OnTriggerEnter(Collider other)
        {
            if (pickup == null) return;
            pickup.AttemptPickup(other);
        }
    }
}
