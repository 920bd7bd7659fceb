/*
 * Writes a value into a target's Health.starting. Current health is untouched until the Health is
 * next enabled and refills, but for the player the HealthMeter ratio changes at once; with
 * everyFrame, OnUpdate repeats the write.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Sets the starting health of an object")]
	public class SetHealthStarting : FsmStateAction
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
				_h.starting = health.Value;

			if (!everyFrame)
				Finish();
		}
	}
}
