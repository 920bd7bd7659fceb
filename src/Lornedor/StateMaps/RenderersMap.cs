using UnityEngine;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// The enabled state of the owner's renderers. DisableMinimum hides them too, except those on
	/// Object.ignoreLayers (the minimap's layers), which stay drawn.
	/// </summary>
	public class RenderersMap : ComponentMap<Renderer>
	{
		/// <summary>
		/// Settings for every renderer object the maps hold.
		/// </summary>
		public static class Object
		{
			public static LayerMask ignoreLayers = 0;
		}
		
		public RenderersMap (Component owner) : base(owner)
		{
		}
		
		protected override bool GetState (Renderer obj)
		{
			return obj.enabled;
		}
		
		protected override void SetState (Renderer obj, bool state)
		{
			obj.enabled = state;
		}
		
		public override void DisableMinimum ()
		{
			foreach (Renderer obj in objects)
			{
				if (obj != null && (Object.ignoreLayers.value & (1 << obj.gameObject.layer)) == 0) obj.enabled = false;
			}
		}
	}
}
