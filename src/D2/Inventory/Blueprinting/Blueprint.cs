/*
 * Base component for item templates: each subclass reports its BlueprintType and builds a new
 * runtime Item in CreateItem, while the shared fields hold display text, icon and the pickup to
 * spawn.
 */
using System;
using D2.Inventory.Itemized;
using D2.Inventory.Pickups;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu("D2/Items/Blueprints/")]
    public abstract class Blueprint : MonoBehaviour
    {
        public UIAtlas uiAtlas;
        public Pickup pickup;

        /// <summary>
        /// Pairs a blueprint with how many of it a recipe lists.
        /// </summary>
        [Serializable]
        public class Resource
        {
            public Blueprint blueprint;
            public int amount;
        }

        public abstract Item CreateItem();

        public abstract BlueprintType type { get; }

        public string title = string.Empty;
        public string description = string.Empty;
        public string uiIcon = "icon";
        public Vector2 uiSize = Vector2.one;
        public int stackMax = 20;
    }
}
