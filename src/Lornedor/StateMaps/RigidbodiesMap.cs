using UnityEngine;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// Whether the owner's rigidbodies move: off means kinematic. They keep moving when only hidden.
	/// </summary>
	public class RigidbodiesMap : ComponentMap<Rigidbody>
	{
		public RigidbodiesMap (Component owner) : base(owner)
		{
		}
		
		protected override bool GetState (Rigidbody obj)
		{
			return !obj.isKinematic;
		}
		
		protected override void SetState (Rigidbody obj, bool state)
		{
			obj.isKinematic = !state;
		}
	}
}
