/*
 * PlayMaker action that sets an NGUI label's text from a string variable on state entry; with no
 * label assigned it only finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	[Tooltip("Sets UILabel Text")]
	public class UILabelText : FsmStateAction
	{
		[Tooltip("Label to alter.")]
		public UILabel label;
		
		[Tooltip("Text to set label to.")]
		public FsmString text;

		public override void Reset()
		{
			// Reset defaults the text to empty, so an unconfigured action blanks the label.
			text = System.String.Empty;
		}
		
		public override void OnEnter()
		{
			if (label != null) label.text = text.Value;
			Finish();
		}
	}
}
