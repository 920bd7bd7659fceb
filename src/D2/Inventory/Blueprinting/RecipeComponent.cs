/*
 * Blueprint for crafting ingredients; CreateItem returns an Itemized.RecipeComponent, which stacks
 * up to stackMax.
 */
using D2.Inventory.Itemized;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Inventory/Items/Recipes/Component")]
    public class RecipeComponent : Blueprint
    {
        public override BlueprintType type
        { get { return BlueprintType.RecipeComponent; } }

        public override Item CreateItem() { return new Itemized.RecipeComponent(this); }
    }
}
