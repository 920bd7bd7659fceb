/*
 * Enables or disables the target's Ragdoll component on entering the state. It relies on the base
 * action to fetch the component again only when the owner target changes.
 */
using UnityEngine;
using Lornedor.Ragdolls;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory("Ragdoll")]
	[Tooltip("Enables or disables a Managed Ragdoll")]
	public class AuthorizeManagedRagdoll : LornedorFsmAction 
	{
		[RequiredField]
		[CheckForComponent(typeof(Ragdoll))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;

		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private Ragdoll cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
				DoAction();
			
			if (!everyFrame)
				Finish();
		}
		
		private void DoAction()
		{
			// A target without a Ragdoll leaves nothing to toggle.
			if (cachedObject == null)
				return;
			
			cachedObject.enabled = enabled.Value;
		}

		override protected void CacheTarget(GameObject target)
		{
			// Any Ragdoll subclass on the target is found, because GetComponent matches derived
			// types.
			cachedObject = target == null ? null : target.GetComponent<Ragdoll>();
		}
	}
}
