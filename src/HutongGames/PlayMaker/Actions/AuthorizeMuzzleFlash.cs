/*
 * PlayMaker action that sets a MuzzleFlash's enabled flag from an FsmBool. On entering, the
 * owner-default GameObject goes to the base class's TargetValid. When that passes, enabled.Value
 * is written to the MuzzleFlash that CacheTarget stored. Unless everyFrame is set, the action
 * finishes right after entering.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2")]
	[Tooltip("Toggles Muzzle flash on and off")]
	public class AuthorizeMuzzleFlash : LornedorFsmAction
    {
    	[RequiredField]
		[CheckForComponent(typeof(D2.MuzzleFlash))]
		public FsmOwnerDefault gameObject;
        [RequiredField]
        [Tooltip("Enabled or disabled?")]
        public FsmBool enabled;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        D2.MuzzleFlash cachedObject;

		/// <summary>
		/// Returns the inspector fields to their empty defaults.
		/// </summary>
		public override void Reset()
        {
            gameObject              = null;
            enabled                 = null;
            everyFrame              = false;
        }
		public override void OnEnter()
        {
			if(TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
			{
				DoAction();
			}
			if(!everyFrame)			Finish();
		}
		private void DoAction()
		{
            // Null when the target has no MuzzleFlash, and then nothing changes.
            if(cachedObject == null)        return;
            cachedObject.enabled = enabled.Value;
		}
		
		protected override void CacheTarget(GameObject target)
        {
            // GetComponentInChildren searches the target itself before its children.
            cachedObject            = (target == null) ? null : target.GetComponentInChildren<D2.MuzzleFlash>();
		}
	}
}
