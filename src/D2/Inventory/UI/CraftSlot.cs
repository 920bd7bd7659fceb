/*
 * Recipe slot that refuses null and anything that is not a CraftRecipe item, passing the rest to
 * RecipeSlot.ItemAdd.
 */
using UnityEngine;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Craft Recipe Only ")]
	public class CraftSlot : RecipeSlot
	{
		
		public override bool ItemAdd( Item item )
		{
			if (item == null) {
				return false;
			}
			if (! (item is D2.Inventory.Itemized.CraftRecipe) ) {
				return false;
			}
			return base.ItemAdd( item );
		}
			
	}
}
