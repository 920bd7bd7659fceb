/*
 * Extension helpers: one gathers every Renderer on a component's object and its children, the
 * other sets enabled on each renderer in an array.
 */
using UnityEngine;

namespace Lornedor
{
	public static class eRenderer
	{
		public static Renderer[] AquireRenderers (this Component source)
		{
			return source.GetComponentsInChildren<Renderer>();
		}
		
		public static void Toggle (this Renderer[] source, bool enabled)
		{
			foreach (Renderer obj in source)
			{
				obj.enabled = enabled;
			}
		}
	}
}
