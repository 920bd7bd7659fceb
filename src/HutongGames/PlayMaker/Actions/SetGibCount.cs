/*
 * PlayMaker action that writes releaseAmount into a GibManager's releaseCount and finishes at
 * once. The manager reads it only in OnEnable, so it shapes the next release; a negative value
 * makes that release a random amount capped at the queued gibs.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Gibs;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Sets gib count of a gib manager")]
	public class SetGibCount : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Gibs manager")]
		[CheckForComponent(typeof(GibManager))]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("Amount of gibs to attempt to release")]
		public FsmInt releaseAmount;

		GameObject _go;
		GibManager _gm;

		public override void Reset()
		{
			gameObject = null;
			releaseAmount = 1;
		}
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);

			// The GibManager lookup is redone only when the target object changes; a null target
			// has none.
			if (_go != go)
			{
				_go = go;

				_gm = (_go != null) ? _go.GetComponent<GibManager>() : null;
			}

			if (_gm != null)
				_gm.releaseCount = releaseAmount.Value;

			Finish();
		}
	}
}
