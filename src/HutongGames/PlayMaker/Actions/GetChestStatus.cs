/*
 * PlayMaker action that stores in chestActive whether any chest is currently selected, then
 * finishes at once, so the value is read once per state entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.Itemized;
using D2;
using D2.Inventory;
using D2.Inventory.Pickups;
using D2.Inventory.UI;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Is a chest Active?")]
	public class GetChestStatus : LornedorFsmAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmBool chestActive;
		
		public override void OnEnter()
		{	
			DoAction();
			Finish();
		}
		
		void DoAction()
		{
			chestActive.Value=(Chest.Selected!=null);
		}
	}
}
