/*
 * Enumerates item categories; the first member, Item, is the enum's default value.
 */
using UnityEngine;

namespace D2.Inventory.Itemized {
	public enum ItemType {
		Item, Recipe, ModRecipe, CraftRecipe, RecipeComponent, Stackable, Upgradable, Weapon
	}
}
