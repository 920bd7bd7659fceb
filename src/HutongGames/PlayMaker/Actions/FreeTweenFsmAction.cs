/*
 * Base for the tween actions. It remembers the last target GameObject and calls the overridable
 * CacheTarget only when the target changes, so subclasses fetch components once per target.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[Tooltip("FreeTween base action - don't use!")]
	public abstract class FreeTweenFsmAction : FsmStateAction {
		protected GameObject _target;
		
		protected bool TargetValid( GameObject target ) {
			// Cache the target gameObject
			if( _target != target ) {
				_target = target;
				CacheTarget();
			}
			// A null target returns false, and callers then skip their work.
			return _target != null;
		}
		
		protected virtual void CacheTarget() {
			if( _target == null ) {
				return;
			}
		}
	}
}
