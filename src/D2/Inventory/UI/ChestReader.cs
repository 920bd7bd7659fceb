/*
 * Mirrors Chest.Selected into a container. When the selection changes, the container is cleared
 * and loaded with the chest's items. On every enabled frame after that, the container's contents
 * are written back to the chest, so moves made in the UI persist.
 */
using UnityEngine;

using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Chest Reader")]
	public class ChestReader : MonoBehaviour
	{
		public Container container;
		
		Chest chest;
		
		void Awake()
		{
			container = container != null ? container : GetComponentInChildren<Container>();
		}
		
		void Update()
		{
			if (!InventoryUI.Enabled) {
				return;
			}
			if (chest != Chest.Selected) {
				chest = Chest.Selected;
				container.Clear();
				if (chest != null) {
					foreach (Item item in Chest.Selected.items) {
						container.ItemAdd(item);
					}
				}
			}
			if (chest == null) {
				return;
			}
			chest.items = container.Contents();
		}
		
	}
}
