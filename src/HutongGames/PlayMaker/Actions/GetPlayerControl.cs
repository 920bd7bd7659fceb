/*
 * PlayMaker action that copies whether a named player's control is enabled into a bool variable,
 * once on entering the state, or every frame when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Player")]
	[Tooltip("Gets state of player control")]
	public class GetPlayerControl : FsmStateAction
	{	
		[RequiredField]
		[Tooltip("Player name (usually Player1)")]
		public FsmString playerName;
		
		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmBool enabledVar;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame = false;
	
		private eFPS_Control.Player player = new eFPS_Control.Player();
		
		public override void Reset()
		{
			playerName = "Player1";
			enabledVar = null;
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
			// The player is looked up again on each call; when it or its control is missing, the
			// variable keeps its old value.
			player = eFPS_Control.FindPlayer(playerName.Value);
			
			if (player != null && player.control != null)
				enabledVar.Value = player.control.controlEnabled;
		}
	}
}
