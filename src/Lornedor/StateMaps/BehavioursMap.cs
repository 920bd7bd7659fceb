using UnityEngine;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// The enabled state of the owner's behaviours, the owner itself included, so a disabled
	/// object gets OnDisable and stops updating; they keep running when only hidden.
	/// </summary>
	public class BehavioursMap : ComponentMap<Behaviour>
	{
		public BehavioursMap (Component owner) : base(owner)
		{
		}
		
		protected override bool GetState (Behaviour obj)
		{
			return obj.enabled;
		}
		
		protected override void SetState (Behaviour obj, bool state)
		{
			obj.enabled = state;
		}
	}
}
