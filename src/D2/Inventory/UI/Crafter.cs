/*
 * Crafts from a recipe item placed in the schematic slot into the result slot. Refresh sets ready
 * only when a schematic is present and the result slot is empty, lets RefreshResources inspect the
 * recipe, then enables the craft buttons from ready. Process spends the resources, adds the
 * crafted item to the result and clears the schematic.
 */
using UnityEngine;

using Lornedor;

using D2.Inventory.UI;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{	
	[AddComponentMenu("D2/Inventory/UI/Crafter")]
	public class Crafter : RecipeProcessor
	{		
		public CraftSlot schematic;
		public ResultSlot result;
		
		protected D2.Inventory.Itemized.CraftRecipe recipe
		{
			get {
				if (schematic == null) {
					return null;
				}
				if (schematic.item == null) {
					return null;
				}
				if (! (schematic.item is D2.Inventory.Itemized.CraftRecipe) ) {
					return null;
				}
				return (D2.Inventory.Itemized.CraftRecipe)schematic.item;
			}
		}
		
		void Awake()
		{
			RecipeProcessorAwake();
			if (schematic == null)
				schematic = GetComponentInChildren<CraftSlot>();
			if (result == null)
				result = GetComponentInChildren<ResultSlot>();
		}
		
		protected override void Refresh()
		{
			if (inventory == null)
				return;
			if (schematic == null)
				return;
			if (result == null)
				return;
			ready = true;
			if (schematic.item == null) {
				ready = false;
			}
			if (result.item != null) {
				ready = false;
			}
			RefreshResources( recipe );
			CraftButton.SetEnabled( craftButtons, ready );
		}
		
		public override void Process()
		{
			if (!ready) {
				return;
			}
			// Cleared first, so a second call before the next Refresh does nothing.
			ready = false;
			RemoveResources( recipe );
			result.ItemAdd( recipe.CraftItem() );
			schematic.Clear();
		}	
}
}
