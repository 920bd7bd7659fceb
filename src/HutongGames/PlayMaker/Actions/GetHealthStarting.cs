/*
 * Copies a target's Health.starting into a float variable. OnUpdate reruns OnEnter, so with
 * everyFrame the lookup and copy repeat each frame; the component is fetched again only when the
 * target changes, and without one the variable is left alone.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Gets the starting health of an object")]
	public class GetHealthStarting : FsmStateAction
	{
		[RequiredField()]
		[Tooltip("Target Object")]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmFloat health;
		
		public bool everyFrame;

		GameObject _go;
		D2.Health _h;

		public override void Reset()
		{
			gameObject = null;
		}

		public override void OnUpdate()
		{
			OnEnter();
		}
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);

			if (_go != go)
			{
				_go = go;

				_h = (_go != null) ? _go.GetComponent<D2.Health>() : null;
			}
			
			if (_h != null)
				health.Value = _h.starting;
	
		
			if (!everyFrame)
				Finish();
		}
	}
}
