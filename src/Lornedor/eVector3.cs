/*
 * Vector3 extensions: one returns a copy with y set to 0, placing the point on the horizontal
 * plane, and the other raises each component to a power.
 */
using UnityEngine;

namespace Lornedor
{
	public static class eVector3 
	{
		public static Vector3 ResetElevation (this Vector3 source)
		{
			Vector3 res = source;
			res.y = 0;
			return res;
		}
		
		public static Vector3 Pow (this Vector3 source, float p)
		{
			return new Vector3(Mathf.Pow(source.x, p), Mathf.Pow(source.y, p), Mathf.Pow(source.z, p));
		}
	}
}
