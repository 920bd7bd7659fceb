/*
 * Base for crafting panels. A subclass calls RecipeProcessorAwake from its own Awake and
 * implements Refresh, which Update runs each frame while the inventory UI is enabled, and Process.
 * RefreshResources shows the recipe's resources one per ResourceSlot and lowers ready when the
 * inventory lacks one. RemoveResources takes every resource of the recipe out of the inventory.
 */
using UnityEngine;
using D2.Inventory.Blueprinting;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Recipe Processor")]
	public abstract class RecipeProcessor : MonoBehaviour
	{
		public bool ready = false;
		public Container inventory = null;
		public ResourceSlot[] requirements = new ResourceSlot[0];
		public CraftButton[] craftButtons = new CraftButton[0];
		
		public		abstract void	Process();
		protected	abstract void	Refresh();

		protected void	RecipeProcessorAwake()
		{
			// Child components fill these only when none were set in the inspector.
			if(requirements.Length == 0)		requirements = GetComponentsInChildren<ResourceSlot>();
			if(craftButtons.Length == 0)		craftButtons = CraftButton.AquireChildren(this);
		}		

        void Update()
        {
            if(!InventoryUI.Enabled)            return;            

            Refresh();
        }

		protected void RefreshResources(Itemized.Recipe recipe)
		{
			// Assumes the blueprint of an Itemized.Recipe is a Recipe.
			Recipe recipe_real = (recipe == null) ? null : (Recipe)recipe.blueprint;

			for(int i=0; i<requirements.Length; i++)
			{
				// Slots pair with resources by index. With 2 resources and 4 slots, slots 0 and 1
				// show them and slots 2 and 3 are cleared. Resources past the last slot are
				// neither shown nor checked.
				if(recipe == null)
				{
					requirements[i].resource = null;
				}
				else if(recipe_real.resources.Count <= i)
				{
					requirements[i].resource = null;
				}
				else
				{
					bool isAvailable = inventory.Contains(recipe_real.resources[i].blueprint, recipe_real.resources[i].amount);
					requirements[i].resource = recipe_real.resources[i];
					requirements[i].isAvailable = isAvailable;
					if(!isAvailable)				ready = false;
				}
			}
		}

		protected void	RemoveResources(Itemized.Recipe recipe)
		{
			Recipe recipe_real = (recipe == null) ? null : (Recipe)recipe.blueprint;
			if(recipe_real == null)					return;

			foreach(Recipe.Resource resource in recipe_real.resources)
			{
				inventory.Remove(resource.blueprint, resource.amount);
			}
		}
	}
}
