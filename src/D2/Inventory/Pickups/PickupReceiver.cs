/*
 * Passes each collected item to a Container, which is taken from the children when none is
 * assigned.
 */
using D2.Inventory.Itemized;
using D2.Inventory.UI;
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/UI/Pickup Receiver (receives pickups from zone matches)")]
    public class PickupReceiver : MonoBehaviour
    {
        public Container container;
        
        void Awake()
        {
            if (container == null)
                container = GetComponentInChildren<Container>();
        }

        /// <summary>
        /// Returns false when there is no container, which leaves the pickup in the world.
        /// </summary>
        public bool Pickup(Item item)
        {
            return container == null ? false : container.ItemAdd(item);
        }
    }
}
