/*
 * Shows or hides renderers on the target, either the object's own renderer or every renderer under
 * it, then finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Sets a room exits as open or closed")]
	[ActionCategory("Renderer")]
	public class SetRenderers : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Target Renderer or object with child renderers")]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("All child renderers?")]
		[RequiredField]
		public FsmBool recursive;

		[RequiredField]
		[Tooltip("Should renderer(s) be visible?")]
		public FsmBool visible;

		private GameObject _go;
		private UnityEngine.Renderer[] _renderers = new UnityEngine.Renderer[0];
		
		public override void Reset()
		{
			gameObject = null;
			visible = true;
			recursive = true;
		}
		
		public override void OnEnter()
		{
			// get all renderers
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			// The renderer list is rebuilt only when the target object changes, so changing
			// recursive for the same object keeps the earlier list.
			if (_go != go) {
				_go = go;
				if (_go != null) {
					if (recursive.Value)
						_renderers = _go.GetComponentsInChildren<UnityEngine.Renderer>();
					else if (_go.GetComponent<UnityEngine.Renderer>() != null)
						_renderers = new UnityEngine.Renderer[] { _go.GetComponent<UnityEngine.Renderer>() };
					else _renderers = new UnityEngine.Renderer[0];
				}
				else _renderers = new UnityEngine.Renderer[0];
			}
			
			for (int i = 0; i < _renderers.Length; ++i)
				_renderers[i].enabled = visible.Value;
			
			Finish();
		}
	}
}
