/*
 * PlayMaker action that sends chestOpenEvent when a chest is selected, sends nothing otherwise,
 * and finishes either way.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.UI;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Sends event if chest is currently open")]
	public class ChestIsOpen : FsmStateAction
	{
		[Tooltip("Event to send if chest is open")]
		public FsmEvent chestOpenEvent;

		public override void OnEnter()
		{
			if(Chest.Selected != null)
				Fsm.Event (chestOpenEvent);
						
			Finish();
		}
	}
}
