/*
 * PlayMaker action that sets a named player's controlEnabled flag from a bool, once on entering
 * the state, or every frame when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{	
	[ActionCategory("Player")]
	[Tooltip("Enables or disables player control")]
	public class SetPlayerControl : FsmStateAction
	{	
		[RequiredField]
		[Tooltip("Player name (usually Player1)")]
		public FsmString playerName;
		
		[RequiredField]
		[Tooltip("Should player control be enabled or disabled?")]
		public FsmBool enabled;
	
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame = false;
	
		private eFPS_Control.Player player = new eFPS_Control.Player();
		
		public override void Reset()
		{
			playerName = "Player1";
			enabled = true;
		}
	
		public override void OnEnter()
		{
			DoAction();
			
			if(!everyFrame)
				Finish();
		}
		
		public override void OnUpdate()
		{
			DoAction();
		}
		
		void DoAction()
		{	
			// The player is looked up on every call; if no such player or control exists, nothing
			// is changed.
			player = eFPS_Control.FindPlayer(playerName.Value);

			if (player != null && player.control != null)
				player.control.controlEnabled = enabled.Value;
		}
	}
}
