/*
 * PlayMaker action that looks up a player by name through eFPS_Control when its state is entered,
 * switches that player's control on or off, and finishes at once.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.ScriptControl)]
	[Tooltip("FPS Control Actions")]
	public class FpsControl : FsmStateAction
	{
		[Tooltip("Name of player control to govern.")]
		public FsmString playerKey;
		
		[Tooltip("Change control state to reflect the following.")]
		public FsmBool controlEnabled;
			
		/// <summary>
		/// The lookup in OnEnter replaces this initial instance, so only the found player is
		/// changed.
		/// </summary>
		eFPS_Control.Player player = new eFPS_Control.Player();
		
		public override void Reset()
		{
			playerKey = "Player1";
		}
		
		public override void OnEnter()
		{
			// The name is read when the state is entered, so the variable can change between
			// entries.
			player = eFPS_Control.FindPlayer(playerKey.Value);
			player.control.controlEnabled = controlEnabled.Value;
			Finish();
		}
	}
}
