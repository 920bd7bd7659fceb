/*
 * PlayMaker action that copies a target's Health.current into a float variable on entry and, with
 * everyFrame, on each update. The Health component is looked up again only when the target object
 * changes, and a target without one leaves the variable as it was.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Gets the health of an object")]
	public class GetHealthCurrent : FsmStateAction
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
			DoAction();
		}
		
		public override void OnEnter()
		{
			DoAction();
			
			if (!everyFrame)
				Finish();
		}
		
		void DoAction()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);

			if (_go != go)
			{
				_go = go;

				_h = (_go != null) ? _go.GetComponent<D2.Health>() : null;
			}
			
			if (_h != null)
				health.Value = _h.current;
		}
	}
}
