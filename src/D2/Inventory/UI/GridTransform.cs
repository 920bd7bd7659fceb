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
		
		/// <summary>
		/// Swaps width and height around the centre. Rounding alternates ceil and floor so that
		/// rotating twice returns to the start, and the result is clamped to non-negative cells.
		/// </summary>
		public void Rotate()
		{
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
		/// Only checks whether one of t's corners lies inside this rectangle. Overlaps where no
		/// corner of t falls inside, such as a cross shape, are not reported.
		/// </summary>
		public bool Intersects( GridTransform t )
		{
			if (t.CornerPoint( 0 ).Inhabbits( position, size - Vector2.one )) return true;
			if (t.CornerPoint( 1 ).Inhabbits( position, size - Vector2.one )) return true;
			if (t.CornerPoint( 2 ).Inhabbits( position, size - Vector2.one )) return true;
			if (t.CornerPoint( 3 ).Inhabbits( position, size - Vector2.one )) return true;
			return false;
		}
	
		public bool Contains( Vector2 p )
		{
			return p.Inhabbits( position, size - Vector2.one );
		}
	}
}
