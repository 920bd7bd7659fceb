/*
 * PlayMaker action that writes the current local date and time into a string variable when its
 * state is entered, formatted with a .NET date format string.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{	
	[Tooltip("Thi is the first tooltip")]
	[ActionCategory(ActionCategory.Time)]
	public class FSMTest : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		[Tooltip("Store System DateTime as a string.")]
		public FsmString storeString;
		
		[Tooltip("Optional format string. E.g., MM/dd/yyy HH:mm")]
		public FsmString format;
		
		public override void Reset()
		{
			storeString = null;
			// Reset clears the target variable and restores this default pattern, which gives
			// month/day/year followed by 24-hour time.
			format = "MM/dd/yyyy HH:mm";
		}
		
		public override void OnEnter()
		{
			// Finishing in the same call lets the state move on at once, with no work left over
			// for later frames.
			storeString.Value = System.DateTime.Now.ToString(format.Value);
			Finish();
		}
	}
}
