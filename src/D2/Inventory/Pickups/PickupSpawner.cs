/*
 * Places an item's pickup prefab at this transform and tosses it with a random force.
 */
using D2.Inventory.Itemized;
using Lornedor;
using Lornedor.Dungeons.Random;
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/Pickups/Spawners/Simple")]
    public class PickupSpawner : MonoBehaviour
    {
        protected Transform cTransform;

        public Vector3 forceLocalMin = new Vector3(0f, 1f, 1f);
        public Vector3 forceLocalMax = new Vector3(0f, 5f, 5f);
        public float pickupDelayTime = 2f;

        void Awake()
        {
            cTransform = transform;
        }

        /// <summary>
        /// Items without a blueprint or a pickup prefab are skipped. The timeout keeps the new
        /// pickup from being collected for pickupDelayTime seconds. Randomize.Vector3 draws the
        /// force from forceLocalMin and forceLocalMax in local space, it is turned into world
        /// space, and VelocityChange applies it regardless of mass.
        /// </summary>
        public void Spawn(Item item)
        {
            if (item == null) return;
            if (item.blueprint == null) return;
            if (item.blueprint.pickup == null) return;
            
            Pickup pickup = (Pickup)item.blueprint.pickup.Retrieve();
            if (pickup == null) return;

            pickup.item = item;
            
            pickup.Transform.Mimic(cTransform, false);
            pickup.Restore();
            pickup.timeout = this.pickupDelayTime;
            pickup.AddForce (cTransform.TransformDirection(Randomize.Vector3(forceLocalMin, forceLocalMax)), ForceMode.VelocityChange);
            pickup.room = Room.Current;
        }
    }
}
