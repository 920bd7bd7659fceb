/*
 * Component-wise helpers for Vector2: clamping, rounding to whole-number floats, absolute value,
 * swapping and negating components, scaling and powers. It also offers a point-in-rectangle test,
 * a range test that treats x and y as min and max, and Constrain, which scales a direction to fit
 * a box.
 */
using UnityEngine;

namespace Lornedor
{
	public static class eVector2 
	{
		public static Vector2 Clamp (this Vector2 source, float min, float max)
		{
			Vector2 clamp = Vector2.zero;
			clamp.x = Mathf.Clamp(source.x, min, max);
			clamp.y = Mathf.Clamp(source.y, min, max);
			return clamp;
		}
		
		public static Vector2 Clamp (this Vector2 source, Vector2 min, Vector2 max)
		{
			Vector2 clamp = Vector2.zero;
			clamp.x = Mathf.Clamp(source.x, min.x, max.x);
			clamp.y = Mathf.Clamp(source.y, min.y, max.y);
			return clamp;
		}
		
		public static Vector2 Clamp01 (this Vector2 source)
		{
			Vector2 clamp = Vector2.zero;
			clamp.x = Mathf.Clamp01(source.x);
			clamp.y = Mathf.Clamp01(source.y);
			return clamp;
		}
		
		/// <summary>
		/// The int results are stored back as floats; (1.7, -1.2) floors to (1, -2).
		/// </summary>
		public static Vector2 FloorToInt (this Vector2 source)
		{
			Vector2 rounded = Vector2.zero;
			rounded.x = Mathf.FloorToInt(source.x);
			rounded.y = Mathf.FloorToInt(source.y);
			return rounded;
		}
		
		public static Vector2 CeilToInt (this Vector2 source)
		{
			Vector2 rounded = Vector2.zero;
			rounded.x = Mathf.CeilToInt(source.x);
			rounded.y = Mathf.CeilToInt(source.y);
			return rounded;
		}
		
		public static Vector2 RoundToInt (this Vector2 source)
		{
			Vector2 rounded = Vector2.zero;
			rounded.x = Mathf.RoundToInt(source.x);
			rounded.y = Mathf.RoundToInt(source.y);
			return rounded;
		}
		
		public static Vector2 Abs (this Vector2 source)
		{
			Vector2 result = Vector2.zero;
			result.x = Mathf.Abs(source.x);
			result.y = Mathf.Abs(source.y);
			return result;
		}
		
		/// <summary>
		/// Edges count as inside: with position (0,0) and size (10,5), the point (10,5) returns
		/// true and (10.1,5) returns false.
		/// </summary>
		public static bool Inhabbits (this Vector2 source, Vector2 position, Vector2 size)
		{
			if (source.x < position.x) return false;
			if (source.y < position.y) return false;
			
			if (source.x > position.x + size.x) return false;
			if (source.y > position.y + size.y) return false;
			return true;
		}
		
		/// <summary>
		/// x is the lower bound and y the upper, both inclusive: (2,5) encompasses 2, 3.5 and 5 but
		/// not 5.1.
		/// </summary>
		public static bool Encompasses (this Vector2 source, float target)
		{
			if (target < source.x) return false;
			if (target > source.y) return false;
			return true;
		}
		
		public static Vector2 Swap (this Vector2 source)
		{
			return new Vector2(source.y, source.x);
		}
		
		public static Vector2 InvertY (this Vector2 source)
		{
			return new Vector2(source.x, -source.y);
		}
		
		public static Vector2 Scale (this Vector2 source, float x, float y)
		{
			return Vector2.Scale(source, new Vector2(x, y));
		}
		
		/// <summary>
		/// The direction is normalized and scaled so x reaches target.x; if y then exceeds
		/// target.y, it is rescaled so y reaches target.y instead. For source (3,4) and target
		/// (6,4): normal (0.6,0.8), scale 10 gives (6,8); 8 &gt; 4, so scale 5 gives (3,4).
		/// </summary>
		public static Vector2 Constrain (this Vector2 source, Vector2 target)
		{
			Vector2 normal = source.normalized;
			
			float scaleX = target.x / normal.x;
			Vector2 vectorX = normal * scaleX;
			
			if (vectorX.y > target.y)
			{
				scaleX = target.y / normal.y;
				vectorX = normal * scaleX;
			}
			
			return vectorX;
		}
		
		/// <summary>
		/// Mathf.Pow gives NaN for a negative component raised to a fractional p.
		/// </summary>
		public static Vector2 Pow (this Vector2 source, float p)
		{
			return new Vector2(Mathf.Pow(source.x, p), Mathf.Pow(source.y, p));
		}
	}
}
