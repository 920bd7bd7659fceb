/*
 * PlayMaker action that enables or disables the GibManager on a target object. Enabling runs the
 * manager's OnEnable, which releases gibs; disabling turns its gibs off and reshuffles them.
 * Setting the state it already has triggers neither.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Gibs;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Toggles gibs on or off")]
	public class AuthorizeGibManager : LornedorFsmAction
	{
		[RequiredField()]
		[CheckForComponent(typeof(GibManager))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		
		GibManager cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
				DoAction();
			
			// With everyFrame set, the action stays running and OnEnter applies the value every
			// frame.
			if (!everyFrame)
				Finish();
		}
		
		void DoAction()
		{
			// With no GibManager cached, nothing changes.
			if (cachedObject == null)
				return;
			
			cachedObject.enabled = enabled.Value;
		}
		
		protected override void CacheTarget(GameObject target)
		{
			cachedObject = target == null ? null : target.GetComponent<GibManager>();
		}
	}
}
