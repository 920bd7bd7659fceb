/*
 * Slot that accepts only Weapon items and keeps Weapon.Available and Weapon.Current in step.
 * Adding registers the weapon and makes it current if none is. Clearing unregisters it and drops
 * it as current if it was.
 */
using UnityEngine;
using System.Collections.Generic;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Weapon Equip Slot ")]
	public class WeaponSlot : Slot
	{
		public override bool ItemAdd(Item item)
		{
			if(item == null)							return false;
			if(!(item is Weapon))						return false;

			bool added = base.ItemAdd(item);
			if(added)
			{
				Weapon.Available.Add((Weapon)item);
				if(Weapon.Current == null)				Weapon.Current = (Weapon)item;
			}

			return added;
		}

		public override void Clear()
		{
			// Unlike the base Clear, this also unregisters the weapon.
			if(item != null)
			{
				Weapon.Available.Remove((Weapon)item);
				if(Weapon.Current == item)				Weapon.Current = null;
			}
			item = null;
			refresh = true;
		}
	}
}
