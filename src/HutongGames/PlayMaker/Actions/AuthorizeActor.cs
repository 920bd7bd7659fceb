/*
 * PlayMaker action that turns the target's Actor component on or off from an FsmBool. The
 * CacheTarget override stores that Actor, or null, for DoAction to use.
 */
using D2.Actors;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Enables or disables an actor")]
	public class AuthorizeActor : LornedorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Actor))]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private Actor cachedObject;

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
			// Without everyFrame the action finishes right after entering, whether or not a target
			// was found.
			if (!everyFrame) {
				Finish();
			}
		}

		void DoAction() {
			// With no target or no Actor on it, nothing changes.
			if(cachedObject == null)
				return;
			cachedObject.enabled = enabled.Value;
		}

		protected override void CacheTarget(GameObject target) {
			cachedObject = (target != null) ? target.GetComponent<Actor>() : null;
		}
	}
}
