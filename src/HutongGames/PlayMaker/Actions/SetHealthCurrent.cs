/*
 * PlayMaker action that writes a value into a target's Health.current on entry and, with
 * everyFrame, on every update. The write goes through the property, so it clamps at zero and can
 * set death, fire events and award xp; the component is fetched again only when the target
 * changes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Sets the health of an object")]
	public class SetHealthCurrent : FsmStateAction
	{
		[RequiredField()]
		[Tooltip("Target Actor")]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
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
				_h.current = health.Value;
		
			if (!everyFrame)
				Finish();
		}
	}
}
