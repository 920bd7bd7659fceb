/*
 * Turns an eFPS_Target component on or off from a state machine. CacheTarget looks for it on the
 * owner, or on the owner and its children when searchChildren is set. DoAction copies the enabled
 * flag onto it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("FPS")]
	[Tooltip("Enables or disables a FPS Target")]
	public class AuthorizeFpsTarget : LornedorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(eFPS_Target))]
		public FsmOwnerDefault gameObject;

		[Tooltip("Search children of object for this as well")]
		public bool searchChildren;

		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;

		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private eFPS_Target cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
			// After Reset, children are searched by default.
			searchChildren = true;
		}
		
		public override void OnEnter()
		{
			if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject))) {
				DoAction();
			}
			
			if (!everyFrame) {
				Finish();
			}
		}

		private void DoAction() {
			// If no eFPS_Target was found, the action changes nothing but still finishes unless
			// everyFrame is set.
			if (cachedObject == null) {
				return;
			}

			cachedObject.enabled = enabled.Value;
		}

		protected override void CacheTarget(GameObject target) {
			if (searchChildren) {
				cachedObject = target == null ? null : target.GetComponentInChildren<eFPS_Target>();
			} else {
				cachedObject = target == null ? null : target.GetComponent<eFPS_Target>();
			}
		}
	}
}
