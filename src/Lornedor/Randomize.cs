namespace Lornedor
{
	/// <summary>
	/// Random numbers and vectors within ranges; float ranges include both ends.
	/// </summary>
	public static class Randomize
	{
		public static float Float (float max)
		{
			return UnityEngine.Random.Range(0f, max);
		}
		
		public static float Float (float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}
		
		/// <summary>
		/// range.x is the minimum and range.y the maximum.
		/// </summary>
		public static float Float (UnityEngine.Vector2 range)
		{
			return UnityEngine.Random.Range(range.x, range.y);
		}
		
		/// <summary>
		/// An index from 0 to count - 1; 0 when count is 0.
		/// </summary>
		public static int Integer (int count)
		{
			return UnityEngine.Random.Range(0, count);
		}
		
		/// <summary>
		/// Each component is picked on its own between the same components of min and max.
		/// </summary>
		public static UnityEngine.Vector3 Vector3 (UnityEngine.Vector3 min, UnityEngine.Vector3 max)
		{
			return new UnityEngine.Vector3(Float(min.x, max.x), Float(min.y, max.y), Float(min.z, max.z));
		}
	}
}
