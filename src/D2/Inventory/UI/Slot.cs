/*
 * A Container that holds at most one item and shows it through an optional Icon. The changing
 * methods only set the inherited refresh flag, and Refresh then shows the icon with the item or
 * hides it. Contains and Remove count a stackable item by its amount and any other item as one
 * unit. Awake hands this slot to child SlotInput components that have none.
 */
using UnityEngine;
using System.Collections.Generic;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Slots/Basic Slot")]
	public class Slot : Container
	{
		public Item item;
		public Icon icon;

        public override bool ItemAdd(Item item)
        {
            if(item == null)                            return false;
            // An occupied slot refuses the item rather than replacing it, and the caller keeps it.
            if(this.item != null)                       return false;    
            
            this.item = item;
            refresh = true;
			return true;
        }

		/// <summary>
		/// A full slot hands the selected item to Limbo; an empty one takes it back. The selection is
		/// always cleared.
		/// </summary>
		public override void ItemReturn()
		{
            if(Item.Selected == null)                   return;

			if(item != null) Limbo.Consume(Item.Selected);
			else
			{
                ItemAdd(Item.Selected);
			}
            Item.Selected = null;
            refresh = true;
		}

		public override bool Contains(Blueprint blueprint, int amount)
		{
			if(item == null)                                        return false;
			if(item.blueprint != blueprint)							return false;
			
			// Stack of 5: an ask for 5 gives true and an ask for 6 gives false.
			if(item is StackableItem)
			{
				// True when the stack holds at least the asked amount.
				if(((StackableItem)item).amount >= amount)			return true;
				return false;
			}
			else
			{
				// A single item covers an ask for 0 or 1 only.
				if(amount > 1)										return false;
				return true;
			}
		}

		public override void Remove(Blueprint blueprint, int amount)
		{
			if(item == null)										return;
			if(item.blueprint != blueprint)							return;
			if(!(item is StackableItem))
			{
				// A non-stackable item counts as one, as in Contains.
				if(amount <= 1)										item = null;
				refresh = true;
				return;
			}

			StackableItem stackable = (StackableItem) item;
			// Asking for more than the stack holds leaves it unchanged. From a stack of 5,
			// removing 3 leaves 2, and removing 5 empties the slot.
			if(stackable.amount < amount)							return;	

			stackable.amount -= amount;
			if(stackable.amount <= 0)	item = null;
			refresh = true;
		}

		public override List<Item> Contents()
		{
			List<Item> contents = new List<Item>();
			if(item != null)						contents.Add(item);
			return contents;
		}

		public override void Clear()
		{
			item = null;
			refresh = true;
		}

		public override void Refresh()
		{
			if(icon == null)						return;
			if(item != null)
			{
				icon.gameObject.SetActive(true);
				icon.item = item;
			}
			else
			{
				icon.gameObject.SetActive(false);
			}
		}

        void Awake()
        {
            // Ties the collider input under this object to this slot.
            SlotInput.Aquire(this, this);
        }
	}
}
