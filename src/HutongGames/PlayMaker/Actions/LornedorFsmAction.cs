/*
 * Base for actions that cache a component from their target. TargetValid calls CacheTarget only
 * when the target object changes, then reports whether a target exists. An everyFrame action, left
 * unfinished by its OnEnter, repeats it each frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[Tooltip("Lornedor base action - don't use!")]
	public class LornedorFsmAction : FsmStateAction {
		protected GameObject _target;
		
		protected bool TargetValid(GameObject target) {
			if (_target != target) {
				_target = target;
				CacheTarget(_target);
			}
			return _target != null;
		}
		
		virtual protected void CacheTarget(GameObject target) {
			
		}
		
		public override void OnUpdate() {
			OnEnter();
		}
	}
}
