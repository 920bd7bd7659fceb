/*
 * A Slot with no added behavior, listed under its own menu entry.
 */
using UnityEngine;

using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Equip Slot ")]
	public class EquipmentSlot : Slot
	{
		
	}
}
