/*
 * Describes an item's rectangle of cells on a Grid. Position is the lower corner cell and size is
 * the width and height in cells, and both count whole cells inclusively. Grid uses it for bounds,
 * overlap and hit tests.
 */
using UnityEngine;

using Lornedor;
namespace D2.Inventory.UI
{
	public class GridTransform
	{
		public Vector2 position = Vector2.zero;
		public Vector2 size = Vector2.one;
		public bool rotation;
		
		public GridTransform( Vector2 size )
		{
			this.size = size;
		}
		
		public Vector2 CornerPoint( int index )
		{
			switch (index) {
			case 0: return position;
			// Corners are inclusive cells: position (4,5) and size (2,3) give (5,5), (4,7) and
			// (5,7) for indices 1 to 3.
			case 1: return position + Vector2.Scale( size - Vector2.one, Vector2.right );
			case 2: return position + Vector2.Scale( size - Vector2.one, Vector2.up );
			case 3: return position + Vector2.Scale( size - Vector2.one, Vector2.one );
			default: return position;
			}
		}
		
		public GridTransform Copy()
		{
			return new GridTransform(size){ position = position, size = size, rotation = rotation };
		}
		
		public GridTransform rotatedCopy
		{
			get {
				GridTransform copy = Copy();
				copy.Rotate();
				return copy;
			}
		}
		
		public void Rotate()
		{
			// Keeps the center while size takes Swap's result. The new corner is rounded down when
			// turning to rotated and up when turning back, and negatives are then clamped to 0.
			Vector2 center = position + size * 0.5f;
			size = size.Swap();
			position = center - size * 0.5f;
			if (rotation) {
				position = position.CeilToInt();
			} else {
				position = position.FloorToInt();
			}
			position.x = Mathf.Max( 0, position.x );
			position.y = Mathf.Max( 0, position.y );
			rotation = !rotation;
		}
		
		/// <summary>
		/// True when the two rectangles share a cell, whether or not a corner of either lies inside
		/// the other.
		/// </summary>
		public bool Intersects( GridTransform t )
		{
			return t.position.x < position.x + size.x && position.x < t.position.x + t.size.x
				&& t.position.y < position.y + size.y && position.y < t.position.y + t.size.y;
		}
	
		public bool Contains( Vector2 p )
		{
			// Uses the same size-minus-one far corner as CornerPoint.
			return p.Inhabbits( position, size - Vector2.one );
		}
	}
}
