/*
 * PlayMaker action that sets the enabled flag of an eFps_StompSource on the owner or a chosen
 * GameObject. OnEnter resolves the target and, when TargetValid accepts it, applies the FsmBool;
 * CacheTarget stores the component that DoAction writes to.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("FPS")]
	[Tooltip("Enables or disables a Stomp Source")]
	public class AutorizeStompSource : LornedorFsmAction
	{
		[RequiredField]
		[CheckForComponent(typeof(eFps_StompSource))]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("Enabled or disabled?")]
		[RequiredField]
		public FsmBool enabled;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		
		private eFps_StompSource cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
			{
				DoAction();
			}
			
			// With everyFrame set, OnEnter leaves the action running rather than finishing it.
			if (!everyFrame)
			{
				Finish();
			}
		}
		
		private void DoAction()
		{
			// Null when the target was null or had no eFps_StompSource; then nothing changes.
			if (cachedObject == null)
				return;
			
			cachedObject.enabled = enabled.Value;
		}

		protected override void CacheTarget(GameObject target)
		{
			cachedObject = (target == null) ? null : target.GetComponent<eFps_StompSource>();
		}
	}
}
