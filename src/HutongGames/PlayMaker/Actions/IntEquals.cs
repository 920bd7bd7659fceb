/*
 * Compares one integer against a list and reports, through a bool and one of two events, whether
 * any entry matches. It runs on entering and, when everyFrame is set, again on every update.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Tests if any of the integers equal a given integer")]
	[ActionCategory(ActionCategory.Logic)]
	public class IntEquals : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt integer1;
		
		[Tooltip("The Int variables to check.")]
		[RequiredField]
		public FsmInt[] intVariables;
		
		[Tooltip("Event sent any are equal to Int A")]
		public FsmEvent anyEqual;
		
		[Tooltip("Event sent if none are equal to Int A")]
		public FsmEvent noneEqual;
		
		[UIHint(UIHint.Variable)]
		[Tooltip("Store the result in a Bool variable.")]
		public FsmBool storeResult;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			integer1 = null;
			intVariables = null;
			anyEqual = null;
			noneEqual = null;
			storeResult = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			DoAction();
			
			if (!everyFrame)
				Finish();
		}
		
		public override void OnUpdate()
		{
			DoAction();
		}
		
		private void DoAction()
		{
			// An empty list stores no result and sends no event.
			if (intVariables.Length == 0) return;
			
			for (int i = 0; i < intVariables.Length; i++)
			{
				// The first match ends the scan, so duplicates send anyEqual only once; for
				// example, 3 against [1,3,3] stores true and returns at index 1.
				if (integer1.Value == intVariables[i].Value)
				{
					storeResult.Value = true;
					Fsm.Event(anyEqual);
					return;
				}
			}
			
			storeResult.Value = false;
			Fsm.Event(noneEqual);
		}
	}
}
