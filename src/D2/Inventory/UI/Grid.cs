/*
 * Lays items out on a size.x by size.y cell grid and draws each one with a pooled Icon. Placement
 * checks bounds and overlap, and merges a stackable item into an overlapping stack of the same
 * blueprint instead of failing. Grid.SelectedLocation remembers where a picked-up item came from,
 * so ItemReturn can put it back. Changes only raise refresh; Refresh then reuses icons by list
 * index, fetching extra ones from the pool or returning surplus ones.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using D2.Inventory.Itemized;
using D2.Inventory.Blueprinting;

namespace D2.Inventory.UI
{
	[AddComponentMenu("D2/Inventory/UI/Item Grid/Grid")]
	public class Grid : Container
	{		
		public static Vector2 SelectedLocation;
		public Icon iconPrefab;
		public Vector2 size = new Vector2( 10, 10 );
		
		List<GridItem> items = new List<GridItem>();
		List<Icon> icons = new List<Icon>();
	
		GridItem returnItem;
		/// <summary>
		/// Inactive icons waiting for reuse; Retrieve takes from here before creating a new one.
		/// </summary>
		Queue<Icon> cache = new Queue<Icon>();
		
		void Awake()
		{
			// Points child GridInputs that have no grid at this one.
			GridInput.Aquire(this,this);
		}
		
		public Icon Retrieve()
		{
			if (cache.Count == 0) {
				return Create();
			}
			Icon icon = cache.Dequeue();
			icon.gameObject.SetActive( true );
			return icon;
		}
		
		public void Return( Icon icon )
		{
			icon.gameObject.SetActive( false );
			cache.Enqueue( icon );
		}

		public Icon Create()
		{
			if (iconPrefab == null) {
				return null;
			}
			return NGUITools.AddChild( gameObject, iconPrefab.gameObject ).GetComponent<Icon>();
		}
		
		public override bool ItemAdd( Item item )
		{
			if (item == null) {
				return false;
			}
			if ( item is StackableItem ) {
				// First tries to merge into any existing stack of the same blueprint, before
				// looking for free space.
				foreach (GridItem current in items) {
					if (current.item.blueprint == item.blueprint && ((StackableItem)current.item).AddToStack(((StackableItem)item).amount)) {
						refresh = true;
						return true;
					}
				}
			}
			// Scans row 0 first, left to right, and takes the first cell where the item fits. The
			// same transform is moved on each try and is stored on success, which works because
			// the loop returns at that point.
			GridTransform transform = new GridTransform( item.blueprint.uiSize );
			for (float y = 0; y < size.y; y++) {
				for (float x = 0; x < size.x; x++) {
					transform.position.x = x;
					transform.position.y = y;
					if (ItemAdd(item, transform)) {
						return true;
					}
				}
			}
			return false;
		}
			
		public bool ItemAdd( Item item, GridTransform transform )
		{
			if (item == null) {
				return false;
			}
			if (transform.position.x < 0) {
				return false;
			}
			if (transform.position.y < 0) {
				return false;
			}
			// With size.x 10, a 2-wide item fits at x 8 (8+2=10) but not at x 9.
			if (transform.position.x + transform.size.x > size.x) {
				return false;
			}
			if (transform.position.y + transform.size.y > size.y) {
				return false;
			}
			foreach (GridItem current in items) {
				// Only the first overlapping item decides: the item merges when that one is a
				// same-blueprint stack that accepts the amount, and otherwise placement fails.
				if (current.transform.Intersects( transform )) {
					if ( current.item is StackableItem
						 && current.item.blueprint == item.blueprint
						 && ((StackableItem)current.item).AddToStack(((StackableItem)item).amount)
					) {
						refresh = true;
						return true;
					}
					return false;
				}
			}
			items.Add( new GridItem(item, transform) );
			refresh = true;
			return true;
		}
		
		public override void ItemReturn()
		{
			GridTransform transform = new GridTransform( Item.Selected.blueprint.uiSize );
			transform.position = SelectedLocation;
			if (!ItemAdd( Item.Selected, transform )) {
				// If the original spot is now taken, the item goes to Limbo instead.
				Limbo.Consume( Item.Selected );
			}
			Item.Selected = null;
			refresh = true;
		}
		
		public override bool Contains( Blueprint blueprint, int amount )
		{
			int count = 0;
			foreach (GridItem griditem in items) {
				if (griditem.item.blueprint == blueprint) {
					 // Stacks count their amount and other items count 1; stacks of 3 and 4 give
					 // 7, which is enough for an amount of 5.
					 count += (griditem.item is StackableItem) ? ((StackableItem)griditem.item).amount : 1;
				}
			}
			if (count < amount) {
				return false;
			}
			return true;
		}
		
		public override void Remove( Blueprint blueprint, int amount )
		{
			// Iterates a copy because items are removed from the list inside the loop.
			List<GridItem> itemsCopy = new List<GridItem>( items );
			foreach (GridItem griditem in itemsCopy) {
				if (griditem.item.blueprint == blueprint) {
					if ( griditem.item is StackableItem ) {
						StackableItem stackable = (StackableItem)griditem.item;
						// Takes from stacks in list order: removing 5 from stacks of 3 and 4
						// removes the first stack and leaves 2 in the second.
						if (stackable.amount == amount) {
							items.Remove( griditem );
							break;
						} else if (stackable.amount < amount) {
							items.Remove( griditem );
							amount -= stackable.amount;
						} else if (stackable.amount > amount) {
							stackable.amount -= amount;
							break;
						}
					} else {
						items.Remove( griditem );
						amount -= 1;
						if (amount <= 0)
							break;
						continue;
					}
				}
			}
			refresh = true;
		}
		
		public override void Clear()
		{
			items.Clear();
			refresh = true;
		}
		
		public override List<Item> Contents()
		{
			List<Item> result = new List<Item>();
			foreach (GridItem item in items) {
				result.Add( item.item );
			}
			return result;
		}
		
		public override void Refresh()
		{
			for (int i = 0; i < items.Count; i++) {
				GridItem griditem = items[i];
				if (icons.Count <= i) {
					icons.Add( Retrieve() );
				}
				Icon icon = icons[i];
				icon.item = griditem.item;
				// Centers the grid on the local origin: with scale 40 and 10x10 cells, gridHalf is
				// (-200,-200). An item at cell (2,3) with a 40x80 icon lands at (-120,-80) plus
				// half its size, which is (-100,-40).
				Vector2 gridSize = Vector2.Scale( icon.scale, size );
				Vector2 gridHalf = gridSize * -0.5f;
				Vector2 position = gridHalf + Vector2.Scale(griditem.transform.position, icon.scale);
				icon.transform.localPosition = position + icon.size * 0.5f;
			}
			for (int i = icons.Count-1; i >= items.Count; i--) {
				Return( icons[i] );
				icons.RemoveAt(i);
			}
		}
		
		public GridItem ItemAtGrid( Vector2 position )
		{
			foreach (GridItem item in items) {
				if (item.transform.Contains( position )) {
					return item;
				}	
			}
			return null;
		}
		
		public void ItemRemove( GridItem item )
		{
			foreach (GridItem current in items) {
				if (current == item) {
					// Returns right away, because the list has changed and the enumeration cannot
					// go on.
					items.Remove( current );
					return;
				}
			}
		}
		
		public class GridItem
		{
			public Item item;
			public GridTransform transform;
			
			public GridItem( Item item )
			{
				this.item = item;
				this.transform = new GridTransform( item.blueprint.uiSize );
			}
			
			public GridItem( Item item, GridTransform transform )
			{
				this.item = item;
				this.transform = transform;
			}
		}

	}
}
