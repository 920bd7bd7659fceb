/*
 * PlayMaker action that switches the target's PlayerCamera component on or off from an FsmBool.
 * The CacheTarget override keeps the found PlayerCamera in cachedObject for DoAction.
 */
using D2.Actors;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Enables or disables an camera")]
	public class AuthorizePlayerCamera : LornedorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(PlayerCamera))]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private PlayerCamera cachedObject;

		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject))) {
				DoAction();
			}
			// Without everyFrame the action finishes right after entering, even if no target was
			// found.
			if (!everyFrame) {
				Finish();
			}
		}
		
		void DoAction() {
			// A missing target or one without a PlayerCamera leaves the camera untouched.
			if(cachedObject == null)
				return;
			cachedObject.enabled = enabled.Value;
		}

		protected override void CacheTarget(GameObject target) {
			cachedObject = (target != null) ? target.GetComponent<PlayerCamera>() : null;
		}
	}
}
