/*
 * Builds a FreeTween agent that moves the target's position by a fixed offset over a set time, in
 * world or local space, and hands it to FreeTween to run.
 */
using UnityEngine;
using Lornedor;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Tween")]
	[Tooltip("Adds the supplied vector to a GameObject's position.")]
	public class FreeTweenMoveBy : FreeTweenFsmAction {
		[RequiredField]
		[Tooltip("The target.")]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("The vector to add to the GameObject's position.")]
		public FsmVector3 vector;
		[Tooltip("For the time in seconds the animation will take to complete.")]
		public FsmFloat time;
		[Tooltip("For the time in seconds the animation will wait before beginning.")]
		public FsmFloat delay;
		public Interpolation.Type interpolation;
		public Space space = Space.World;
	
		Transform cachedObject;
		
		public override void OnEnter() {
			if( TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)) ) {
				DoAction();
			}
	
			// Finish is called straight away, so the state machine moves on while the tween keeps
			// running.
			Finish();
		}    
		
		void DoAction() {
			if( cachedObject == null ) {
				return;
			}
			
			var agent = new FreeTween.Agent();
			// A delay is attached only when it is positive. Zero or a negative value starts the
			// tween without one.
			if( delay.Value > 0f ) {
				agent.delay = new FreeTween.TimeDelay(delay.Value);
			}
			agent.tween = new FreeTween.TimedTween(time.Value);
			agent.interpolation = new Interpolation(interpolation);
			
			var target = new FreeTween.TransformPosition(cachedObject, space);
			target.SetCurrentTo(false);
			// The end point is the start plus the offset. For example, a start of (1, 2, 0) and a
			// vector of (0, 3, 0) give an end of (1, 5, 0).
			target.end = target.start + vector.Value;
			agent.targets.Add(target);
			
			FreeTween.Add(agent);
		}
		
		override protected void CacheTarget() {
			if( _target == null ) {
				return;
			}
			// Kept so that DoAction uses the transform without looking it up again.
			cachedObject = _target.transform;
		}
	}
}
