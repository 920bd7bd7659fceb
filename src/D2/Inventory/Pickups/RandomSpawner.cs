/*
 * Spawner that drops one random active blueprint each time it is enabled.
 */
using D2.Inventory.Blueprinting;
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/Pickups/Spawners/Random")]
    public class RandomSpawner : PickupSpawner
    {
        /// <summary>
        /// Replaces the base Awake, so it caches the transform itself and starts disabled.
        /// </summary>
        void Awake()
        {
            cTransform = transform;
            
            enabled = false;
        }

        void Update()
        {
            enabled = false;

            Blueprint b = Blueprints.Random();
            if (b == null) return;

            var item = b.CreateItem();
            Spawn(item);
        }
    }
}
