/*
 * PickupSpawner under its own component menu entry, adding no behaviour.
 */
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/Pickups/Spawners/Limbo (Add To Player)")]
    public class LimboSpawner : PickupSpawner
    {

    }
}
