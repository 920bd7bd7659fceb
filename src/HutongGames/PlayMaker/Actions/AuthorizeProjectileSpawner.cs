/*
 * PlayMaker action that switches a ProjectileSpawner on or off. OnEnter resolves the owner-default
 * GameObject and checks it through the base class's TargetValid. When the check passes,
 * enabled.Value becomes the spawner's enabled state. The spawner is the one the CacheTarget
 * override found. Without everyFrame the action calls Finish straight after entering.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("D2")]
	[Tooltip("Toggles Projectile Spawner on and off")]
	public class AuthorizeProjectileSpawner : LornedorFsmAction
    {
    	[RequiredField]
		[CheckForComponent(typeof(D2.ProjectileSpawner))]
		public FsmOwnerDefault gameObject;
        [RequiredField]
        [Tooltip("Enabled or disabled?")]
        public FsmBool enabled;

        [Tooltip("Repeat every frame while the state is active.")]
        public bool everyFrame;

        D2.ProjectileSpawner cachedObject;

		/// <summary>
		/// Clears every field back to its default for the inspector.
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
            // The target may have no ProjectileSpawner, and then the action has no effect.
            if(cachedObject == null)        return;
            cachedObject.enabled = enabled.Value;
		}
		
		protected override void CacheTarget(GameObject target)
        {
            // The search covers the target's own components first, then its children; a null
            // target leaves no cached spawner.
            cachedObject            = (target == null) ? null : target.GetComponentInChildren<D2.ProjectileSpawner>();
		}
	}
}
