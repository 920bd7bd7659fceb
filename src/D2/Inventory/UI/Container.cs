/*
 * Abstract base for item holders. Subclasses raise refresh after a change, and Update calls
 * Refresh once on the next frame the inventory UI is enabled, so several changes in one frame cost
 * one redraw.
 */
using UnityEngine;
using System.Collections.Generic;

using D2.Inventory.Itemized;
using D2.Inventory.Blueprinting;
using D2.Inventory.UI;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Items/Container")]
	public abstract class Container : MonoBehaviour
	{
		public static Container Selected;
		public bool receivesDrops = true;
		public bool refresh;
		
		public abstract bool ItemAdd( Item item );
		
		public abstract void ItemReturn();
		
		public abstract bool Contains( Blueprint blueprint, int amount );
		
		public abstract void Remove( Blueprint blueprint, int amount );
		
		public abstract void Clear();
		
		public abstract List<Item> Contents();
		
		public abstract void Refresh();
		
		void Update()
		{
			if (!InventoryUI.Enabled) {
				return;
			}
			if (!refresh) {
				return;
			}
			refresh = false;
			Refresh();
		}
		
		void Start()
		{
			// Forces a first draw.
			refresh = true;
		}
		
	}
}
