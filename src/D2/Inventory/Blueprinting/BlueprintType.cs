/*
 * Lists the kinds of blueprint, from weapons and armor to recipes and serum.
 */
namespace D2.Inventory.Blueprinting
{
	public enum BlueprintType
	{
		Weapon, Health, ArmorBody, ArmorHead, CraftRecipe, ModRecipe, RecipeComponent, Serum
	}
}
