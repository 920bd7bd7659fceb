/*
 * Contract for items that carry ModRecipe mods, which callers add by value and remove by index.
 */
using UnityEngine;

namespace D2.Inventory.Itemized {
	public interface ModableItem {
		int modsMax { get;}
		int modsCount { get;}
		D2.Inventory.Blueprinting.ModRecipe[] modsList { get; }
		void ModsAdd(D2.Inventory.Blueprinting.ModRecipe mod);
		void ModsRemove(int index);
	}
}
