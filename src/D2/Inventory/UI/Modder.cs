/*
 * Crafting panel that applies a mod recipe to an item. ModSlot accepts only Itemized.ModRecipe
 * items and ModableSlot only ModableItem items, each refusing null. Modder pairs one of each with
 * a ResultSlot. Its Refresh, run each frame by the base class, sets ready when both inputs are
 * filled and the result slot is empty and the inventory holds the recipe's resources. Process then
 * mods the item, spends the resources and moves the item into the result slot.
 */
using UnityEngine;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Mod Recipe Only ")]
	public class ModSlot : RecipeSlot
	{
		public override bool ItemAdd(Item item)
		{
			if(item == null)					return false;
			if(!(item is Itemized.ModRecipe))	return false;
			return base.ItemAdd(item);
		}
	}

	[AddComponentMenu("D2/Inventory/UI/Slots/Modable Item Only ")]
	public class ModableSlot : Slot
	{
		public override bool ItemAdd(Item item)
		{
			if(item == null)					return false;
			if(!(item is ModableItem))			return false;
			return base.ItemAdd(item);
		}
	}




	[AddComponentMenu("D2/Inventory/UI/Modder")]
	public class Modder : RecipeProcessor
	{
		public ModSlot schematic = null;
		public ModableSlot item = null;
		public ResultSlot result = null;

		void Awake()
		{
			RecipeProcessorAwake();
			if(schematic == null)					schematic = GetComponentInChildren<ModSlot>();
			if(item == null)						item = GetComponentInChildren<ModableSlot>();
			if(result == null)						result = GetComponentInChildren<ResultSlot>();
		}

		protected override void Refresh()
		{
			if(inventory == null)					return;
			if(schematic == null)					return;
			if(result == null)						return;
			if(item == null)						return;

			// ready starts true and each failed check only lowers it; RefreshResources can lower
			// it too.
			ready = true;

			if(schematic.item == null)				ready = false;
			if(result.item != null)					ready = false;
			if(item.item == null)					ready = false;

			RefreshResources(recipe);
			CraftButton.SetEnabled(craftButtons, ready);
		}

		public override void Process()
		{
			if(!ready)								return;
			// Cleared first so a second call does nothing until the next Refresh has checked the
			// slots again.
			ready = false;

			ModableItem modItem = (ModableItem)item.item;
			modItem.ModsAdd((Blueprinting.ModRecipe)recipe.blueprint);
			RemoveResources(recipe);

			// The same item object moves into the result slot, which Refresh required to be empty,
			// and the input slots are then emptied.
			result.ItemAdd(item.item);
			item.Clear();
			schematic.Clear();
		}

		protected Itemized.ModRecipe recipe
		{
			get
			{
				if(schematic == null)				return null;
				if(schematic.item == null)			return null;
				if(!(schematic.item is Itemized.ModRecipe))	return null;
				return (Itemized.ModRecipe)schematic.item;
			}
		}
	}
}
