/*
 * PlayMaker state action that, on entering its state, sets the assigned collider's enabled flag
 * from a bool variable and then finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Collider")]
	[Tooltip("Collider enable and disable")]
	public class ColliderEnable : FsmStateAction
	{
		[Tooltip("Collider to govern")]
		public Collider collider;
		
		[Tooltip("Enable or disable?")]
		public FsmBool shouldEnable;
		
		public override void OnEnter()
		{
			collider.enabled = shouldEnable.Value;
			Finish();
		}
	}
}
