/*
 * Abstract base for recipe blueprints, adding the resource list that SpawnCraftableItem expands
 * into items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Items/Blueprints/Recipes/Recipe")]
    public abstract class Recipe : Blueprint
    {
        public List<Resource> resources = new List<Resource>(); 
    }
}
