using UnityEngine;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// The enabled state of the owner's colliders; they stay on when only hidden.
	/// </summary>
	public class CollidersMap : ComponentMap<Collider>
	{
		public CollidersMap (Component owner) : base(owner)
		{
		}
		
		protected override bool GetState (Collider obj)
		{
			return obj.enabled;
		}
		
		protected override void SetState (Collider obj, bool state)
		{
			obj.enabled = state;
		}
	}
}
