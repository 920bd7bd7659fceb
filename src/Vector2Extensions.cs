using UnityEngine;

public static class Vector2Extensions
{
	/// <summary>
	/// Generates a new vector clamping the source vaules between min and max value.
	/// </summary>
	public static Vector2 Clamp(this Vector2 source, float min, float max)
	{
		Vector2 result = Vector2.zero;
		result.x = Mathf.Clamp(source.x, min, max);
		result.y = Mathf.Clamp(source.y, min, max);
		return result;
	}
	
	/// <summary>
	/// Generates a new vector clamping the source vaules 0 - 1.
	/// </summary>
	public static Vector2 Clamp01(this Vector2 source)
	{
		Vector2 result = Vector2.zero;
		result.x = Mathf.Clamp01(source.x);
		result.y = Mathf.Clamp01(source.y);
		return result;
	}
	
	/// <summary>
	/// Generates new vector forcing values to round to nearest lower value.
	/// </summary>
	public static Vector2 FloorToInt(this Vector2 source)
	{
		Vector2 result = Vector2.zero;
		result.x = Mathf.FloorToInt(source.x);
		result.y = Mathf.FloorToInt(source.y);
		return result;
	}
	
	/// <summary>
	/// Generates new vector forcing values to round to nearest whole value.
	/// </summary>
	public static Vector2 RoundToInt(this Vector2 source)
	{
		Vector2 result = Vector2.zero;
		result.x = Mathf.RoundToInt(source.x);
		result.y = Mathf.RoundToInt(source.y);
		return result;
	}
	
	/// <summary>
	/// Generates a vector of absolute values.
	/// </summary>
	public static Vector2 Abs(this Vector2 source)
	{
		Vector2 result = Vector2.zero;
		result.x = Mathf.Abs(source.x);
		result.y = Mathf.Abs(source.y);
		return result;
	}

	/// <summary>
	/// Indicates if the target float falls inside the range of the source vector2 where v.x indiicates the minimum value and v.y indiicates the max.
	/// </summary>
	public static bool Encompasses(this Vector2 source, float target)
	{
		if (target < source.x) return false;
		if (target > source.y) return false;
		return true;
	}
}
