/*
 * Shows the title, description and icon of Item.Details while the inventory UI is enabled. It
 * redraws only when Details changes to a new non-null item; a null leaves the last item shown.
 * Refresh is virtual so subclasses can fill more fields, and the label setters skip missing
 * widgets.
 */
using UnityEngine;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/Info/Basic")]
	public class Info : MonoBehaviour
	{
		public UILabel title;
		public UILabel description;
		public Icon icon;
		
		protected Item item;
		
		void Awake()
		{
			
		}
		
		void Update()
		{
			if (!InventoryUI.Enabled) {
				return;
			}
			if (item == Item.Details) {
				return;
			}
			item = Item.Details;
			if (item == null) {
				return;
			}
			Refresh();			
		}
	
		public virtual void Refresh()
		{
			if (item == null) {
				return;
			}
			titleText = item.blueprint.title;
			descriptionText = item.blueprint.description;
			iconItem = item;
		}
		
		protected string titleText
		{
			set {
				if (title == null) {
					return;
				}
				title.text = value;
			}
		}
		
		protected string descriptionText
		{
			set {
				if (description == null) {
					return;
				}
				description.text = value;
			}
		}
		
		protected Item iconItem
		{
			set {
				if (icon == null) {
					return;
				}
				icon.item = value;
			}
		}

	}
}
