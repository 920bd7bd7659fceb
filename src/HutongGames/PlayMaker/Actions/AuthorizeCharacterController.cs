/*
 * Sets the enabled flag of the target's CharacterController on entering the state. It uses the
 * base action's target cache, so the component lookup runs again only when the owner target
 * changes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[Tooltip("Enables or disables a character controller")]
	[ActionCategory("Character Controller")]
	public class AuthorizeCharacterController : LornedorFsmAction 
	{
		[RequiredField]
		[CheckForComponent(typeof(CharacterController))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;

		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private CharacterController cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			// TargetValid refreshes cachedObject through CacheTarget when the target differs; a
			// missing target skips the write.
			if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
				DoAction();
			
			if (!everyFrame)
				Finish();
		}
		
		private void DoAction()
		{
			// A target without a CharacterController leaves nothing to set.
			if (cachedObject == null)
				return;
			
			cachedObject.enabled = enabled.Value;
		}

		override protected void CacheTarget(GameObject target)
		{
			cachedObject = target == null ? null : target.GetComponent<CharacterController>();
		}
	}
}
