/*
 * Starts or stops the target's ParticleSystem on entering the state, optionally including child
 * systems. The component is cached through the base action's target tracking.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Turns a Particle Emitter on and off with optional delay.")]
	[ActionCategory("Particles")]
	public class ToggleParticleSystem : LornedorFsmAction 
	{
		[RequiredField]
		[CheckForComponent(typeof(ParticleSystem))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Particles on or off")]
		public FsmBool on;
		
		[RequiredField]
		[Tooltip("Recursive on children")]
		public FsmBool recursive;

		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private ParticleSystem cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			on = null;
			everyFrame = false;
			recursive = true;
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
			if (cachedObject == null)
				return;

			if (on.Value) {
				cachedObject.Play(recursive.Value);
				// Starting also switches the renderer on, so the particles show even if the
				// renderer had been disabled.
				cachedObject.renderer.enabled = true;
			}
			// Stopping does not touch the renderer.
			if (!on.Value) cachedObject.Stop(recursive.Value);
		}

		override protected void CacheTarget(GameObject target)
		{
			cachedObject = target == null ? null : target.GetComponent<ParticleSystem>();
		}
	}
}
