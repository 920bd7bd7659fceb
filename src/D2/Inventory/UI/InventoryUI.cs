/*
 * Global switch; while it is false, Container, ChestReader and Info skip their Update.
 */
using UnityEngine;

namespace D2.Inventory.UI
{
	public class InventoryUI
	{
		public static bool Enabled = true;
	}
}
