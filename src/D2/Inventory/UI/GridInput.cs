/*
 * Turns NGUI input on a box collider into cells of its Grid. A press picks the item under the
 * pointer out of the grid into Item.Selected, notes its cell in Grid.SelectedLocation and the grid
 * in Container.Selected, and shows Limbo. A click or drop then tries to place Item.Selected
 * centered on the pointer cell, clears the selection on success, and hides Limbo. The cell math
 * depends on cCollider and cTransform, which Awake caches.
 */
using UnityEngine;
using System;

using D2.Inventory.Itemized;

namespace D2.Inventory.UI
{
	[RequireComponent(typeof(BoxCollider))]
	[AddComponentMenu("D2/Inventory/UI/Item Grid/Collider Input")]
	public class GridInput : MonoBehaviour
	{
		public Grid grid;
		
		[NonSerialized]
		public Transform cTransform;
		[NonSerialized]
		public BoxCollider cCollider;
		
		public Vector2 inputPosition
		{
			get {
				// Casts from the UI camera through the last touch, takes the point at a distance
				// equal to this object's z, and expresses it in the parent's local space.
				Ray ray		= UICamera.currentCamera.ScreenPointToRay( UICamera.lastTouchPosition );
				return cTransform.parent.InverseTransformPoint( ray.GetPoint( cTransform.position.z ) );
			}
		}
		
		/// <summary>
		/// Maps a local point to a cell: it shifts the collider's corner to 0, normalises, scales
		/// by the grid size and takes the cell that holds the point. With a 400-wide collider and
		/// 10 columns, x = -180 gives 0.5, which is in cell 0.
		/// </summary>
		public Vector2 PositionToGrid( Vector2 position )
		{
			Vector3 size	= cCollider.size;
			Vector3 half	= size * 0.5f;

			position.x += half.x;
			position.y += half.y;
			position.x /= size.x;
			position.y /= size.y;
			position.x *= grid.size.x;
			position.y *= grid.size.y; 
			position.x  = Mathf.FloorToInt(position.x);
			position.y  = Mathf.FloorToInt(position.y);
			return position;
		}
	
		/// <summary>
		/// Inverse of PositionToGrid without flooring, giving a cell's lower corner: with a
		/// 400-wide collider and 10 columns, cell 0 maps to -200.
		/// </summary>
		public Vector2 GridToPosition( Vector2 position )
		{
			Vector3 size = cCollider.size;
			Vector3 half = size * 0.5f;

			position.x /= grid.size.x;
			position.y /= grid.size.y;
			position.x *= size.x;
			position.y *= size.y;
			position.x -= half.x;
			position.y -= half.y;
			return position;
		}
		
		void Awake()
		{
			cTransform	= transform;
			cCollider	= (BoxCollider)collider;
		}
		
		void OnPress( bool thisDown )
		{
			if (grid == null) {
				return;
			}
			if (!thisDown)
				return;
			Vector2 p = PositionToGrid( inputPosition );
			Grid.GridItem item = grid.ItemAtGrid( p );
			if (item == null) {
				return;
			}
			Grid.SelectedLocation = item.transform.position;
			Item.Selected = item.item;
			grid.ItemRemove( item );
			grid.refresh = true;
			Container.Selected = grid;
			Limbo.Show();
		}
		
		void OnDrop( GameObject original )
		{
			if (grid == null) {
				return;
			}
			if (Item.Selected == null) {
				return;
			}
			Vector2 p = PositionToGrid( inputPosition );
			GridTransform transform = new GridTransform( Item.Selected.blueprint.uiSize );
			// Shifts by half the item's size so it centers on the pointer: a 2x2 item dropped on
			// cell (5,5) is placed at (4,4) and covers 4 to 5 on each axis.
			transform.position = p - (Item.Selected.blueprint.uiSize * 0.5f).RoundToInt();
			if (grid.ItemAdd( Item.Selected, transform )) {
				Item.Selected = null;
			}
			// Runs on success as well, when Item.Selected is already null.
			Item.ReturnSelected();
			Limbo.Hide();
		}
		
		void OnDoubleClick()
		{
			if (grid == null) {
				return;
			}
		}
		
		void OnClick()
		{
			if (grid == null) {
				return;
			}
			if (Item.Selected == null) {
				return;
			}
			Vector2 p = PositionToGrid( inputPosition );
			GridTransform transform = new GridTransform( Item.Selected.blueprint.uiSize );
			transform.position = p - (Item.Selected.blueprint.uiSize * 0.5f).RoundToInt();
			if (grid.ItemAdd( Item.Selected, transform )) {
				Item.Selected = null;
			}
			Item.ReturnSelected();
			Limbo.Hide();
		}

		public static void Aquire( Component component, Grid grid )
		{
			if (component == null || grid == null)
				return;
			GridInput[] inputs = component.GetComponentsInChildren<GridInput>();
			foreach (GridInput current in inputs) {
				// Grids already assigned in the Inspector are kept.
				if (current.grid == null) {
					current.grid = grid;
				}
			}
		}
		
	}
}
