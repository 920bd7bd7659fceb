/*
 * Writes the number of entries in Enemy.Active into an FsmInt, once on entering or every frame
 * with everyFrame.
 */
using D2.Actors;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Get count of how many enemies are active")]
	public class GetEnemyCount : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt countVar;
		[Tooltip("Repeat every frame. Useful when changing over time.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			// FsmInt's implicit conversion from int turns this into a fresh variable holding 0.
			countVar = 0;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			DoAction();
			
			if (!everyFrame) {
				Finish();
			}
		}
		
		public override void OnUpdate()
		{
			DoAction();
		}

		void DoAction() {
			countVar.Value = Enemy.Active.Count;
		}
	}
}
