using UnityEngine;

public static class RectExtensions
{
	/// <summary>
	/// This will determine if the source rect and the target rect share any area, whether or not a
	/// corner of either lies inside the other (equal rects and crosses overlap too).
	/// It DOES NOT always mean that the source is contained within the target.
	/// Example: Quickly determining if the player is inside the controller camera.
	/// </summary>
	public static bool Intersects(this Rect source, Rect target)
	{
		// Strict bounds, so rects that only touch edges are not reported as intersecting.
		return source.xMin < target.xMax && target.xMin < source.xMax
			&& source.yMin < target.yMax && target.yMin < source.yMax;
	}
	
	public static bool GridInteresects(this Rect source, Rect target)
	{
		// Steps by whole units from each min, so only points on the same integer offsets can
		// match; rects with fractional mins that never line up return false.
		for (float xs = source.xMin; xs < source.xMax; xs++)
			for (float xt = target.xMin; xt < target.xMax; xt++)
				for (float ys = source.yMin; ys < source.yMax; ys++)
					for (float yt = target.yMin; yt < target.yMax; yt++)
						if (xs == xt && ys == yt) return true;
		return false;
	}
	
	public static Vector2 Corner(this Rect source, int index)
	{
		// Out-of-range indices clamp to the nearest corner, so -1 gives corner 0 and 7 gives
		// corner 3.
		index = Mathf.Clamp(index, 0, 3);
		
		switch (index)
		{
		case 0: return new Vector2(source.xMin, source.yMin);
		case 1: return new Vector2(source.xMax, source.yMin);
		case 2: return new Vector2(source.xMax, source.yMax);
		case 3: return new Vector2(source.xMin, source.yMax);
		}
		
		return new Vector2(source.xMin, source.yMin);
	}
	
	public static bool ExclusiveContains(this Rect source, Vector2 point)
	{
		// Strict bounds: a point on any edge is outside.
		if (point.x <= source.xMin || point.x >= source.xMax) return false;
		if (point.y <= source.yMin || point.y >= source.yMax) return false;
		
		return true;
	}
	
	public static Vector2 Position(this Rect source)
	{
		return new Vector2(source.xMin, source.yMin);
	}
	
	public static Vector2 Size(this Rect source)
	{
		return new Vector2(source.width, source.height);
	}
	
	public static Vector2 Min(this Rect source)
	{
		return source.Position();
	}
	
	public static Vector2 Max(this Rect source)
	{
		// Returns the far corner, for example (10,20) plus size (5,5) gives (15,25).
		return source.Position() + source.Size();
	}
}
