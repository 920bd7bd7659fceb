using UnityEngine;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Items/Recipe Slot")]
	public abstract class RecipeSlot : Slot
	{
	}

	/// <summary>
	/// Shows one required resource of a recipe as an item made from its blueprint.
	/// </summary>
	[AddComponentMenu("D2/Inventory/UI/Slots/Components Only ")]
	public class ResourceSlot : Slot
	{
		Blueprint.Resource _resource = null;
		public Blueprint.Resource resource
		{
			set
			{
				if(_resource == value)										return;
				_resource = value;

				// A resource without a blueprint is treated as none.
				if(_resource != null && _resource.blueprint == null)		_resource = null;

				Item item_new = null;
				if(_resource != null)
				{
					item_new = _resource.blueprint.CreateItem();
					// Stack amounts below 1 are shown as 1.
					if(item_new is StackableItem)							((StackableItem)item_new).amount = (_resource.amount > 1) ? _resource.amount : 1;
				}

				item = item_new;
				refresh = true;
			}
		}		
		/// <summary>
		/// Greys the icon by disabling it when the resource is missing. A pending refresh runs
		/// first, so the icon is shown and its widgets hear the change.
		/// </summary>
		public bool isAvailable
		{
			set
			{
				if(icon == null)											return;
				if(refresh)													{ refresh = false; Refresh(); }
				icon.enabled = value;
			}
		}
	}

	[AddComponentMenu("D2/Inventory/UI/Slots/Recipe Results Only ")]
	public class ResultSlot : Slot
	{
	}
}
