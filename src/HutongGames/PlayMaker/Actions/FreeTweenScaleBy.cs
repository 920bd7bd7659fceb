/*
 * Builds a FreeTween agent that multiplies the target's local scale, axis by axis, by a fixed
 * vector over a set time, and hands it to FreeTween to run.
 */
using UnityEngine;
using Lornedor;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Tween")]
	[Tooltip("Adds the supplied vector to a GameObject's scale.")]
	public class FreeTweenScaleBy : FreeTweenFsmAction {
		[RequiredField]
		[Tooltip("The target.")]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("The vector to multiply the GameObject's scale by.")]
		public FsmVector3 vector;
		[Tooltip("For the time in seconds the animation will take to complete.")]
		public FsmFloat time;
		[Tooltip("For the time in seconds the animation will wait before beginning.")]
		public FsmFloat delay;
		public Interpolation.Type interpolation;
	
		Transform cachedObject;
		
		public override void OnEnter() {
			if( TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)) ) {
				DoAction();
			}
	
			// Finish is called straight away, so the state continues while the scale tween runs.
			Finish();
		}    
		
		void DoAction() {
			if( cachedObject == null ) {
				return;
			}
			
			var agent = new FreeTween.Agent();
			// A delay is attached only when it is positive.
			if( delay.Value > 0f ) {
				agent.delay = new FreeTween.TimeDelay(delay.Value);
			}
			agent.tween = new FreeTween.TimedTween(time.Value);
			agent.interpolation = new Interpolation(interpolation);
			
			// Scale is always tweened in Space.Self, because this action has no space setting.
			var target = new FreeTween.TransformScale(cachedObject, Space.Self);
			target.SetCurrentTo(false);
			// Vector3.Scale multiplies each axis. A start of (2, 2, 2) with a vector of (0.5, 1,
			// 3) gives an end of (1, 2, 6), and a zero component collapses that axis.
			target.end = Vector3.Scale(target.start, vector.Value);
			agent.targets.Add(target);
			
			FreeTween.Add(agent);
		}
		
		override protected void CacheTarget() {
			if( _target == null ) {
				return;
			}
			cachedObject = _target.transform;
		}
	}
}
