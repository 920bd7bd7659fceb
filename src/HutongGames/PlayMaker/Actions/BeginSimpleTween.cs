/*
 * Looks up a SimpleTween component on the target, asks it to run a named tween configuration, and
 * then finishes the state at once without waiting for the tween.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Tween")]
	[Tooltip("Begins a tween on a tween object")]
	public class BeginSimpleTween : FsmStateAction {
		[RequiredField]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("Name of the tween configuration")]
		public FsmString tweenName;
		
		GameObject _go;
		Lornedor.SimpleTween _t;
		
		public override void Reset() {
			gameObject = null;
			tweenName = "Default";
		}
		
		public override void OnEnter() {
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			// The component lookup repeats only when the resolved target differs from the last
			// one.
			if( _go != go ) {
				_go = go;
				_t = (_go != null) ? _go.GetComponent<Lornedor.SimpleTween>() : null;
			}
			
			// An empty tween name skips the call.
			if( _t != null && tweenName.Value.Length > 0 ) {
				_t.Execute(tweenName.Value);
			}
			
			Finish();
		}
	}
}
