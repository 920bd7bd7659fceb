/*
 * Recipe blueprint whose result names the blueprint to craft; it builds an Itemized.CraftRecipe
 * that later creates that result.
 */
using D2.Inventory.Itemized;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Inventory/Items/Recipes/Crafting")]
    public class CraftRecipe : Recipe
    {
        public Blueprint result;

        public override BlueprintType type
        { get { return BlueprintType.CraftRecipe; } }

        public override Item CreateItem()
        {
            return new Itemized.CraftRecipe (this);
        }
    }
}
