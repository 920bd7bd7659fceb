/*
 * Extension helpers: one collects every Collider on a component's object and its children, the
 * other sets enabled on each collider in an array.
 */
using UnityEngine;

namespace Lornedor
{
	public static class eColliders
	{
		public static Collider[] AquireColliders (this Component source)
		{
			return source.GetComponentsInChildren<Collider>();
		}
		
		public static void Toggle (this Collider[] source, bool enabled)
		{
			foreach (Collider obj in source)
			{
				obj.enabled = enabled;
			}
		}
	}
}
