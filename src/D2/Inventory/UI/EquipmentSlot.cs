using UnityEngine;

using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;
using D2.Inventory.Input;
using D2.Inventory.Characters;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Equip Slot ")]
	public class EquipmentSlot : Slot
	{
		
	}
}
