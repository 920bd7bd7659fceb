/*
 * Recipe blueprint for weapon mods; Itemized.Weapon applies the WeaponModifier components found
 * under it.
 */
using D2.Inventory.Itemized;
using UnityEngine;

namespace D2.Inventory.Blueprinting
{
    [AddComponentMenu ("D2/Inventory/Items/Recipes/Modding")]
    public class ModRecipe : Recipe
    {
        public override BlueprintType type
        { get { return BlueprintType.ModRecipe; } }

        public override Item CreateItem() { return new Itemized.ModRecipe(this); }
    }
}
