/*
 * PlayMaker action that writes its bool into the static InventoryUI.Enabled; no target object is
 * involved, and it finishes on entry unless everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using D2.Inventory.UI;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Enables and disables the inventory UI")]
	public class AuthorizeInventoryUI : LornedorFsmAction
	{
		[RequiredField]
		[Tooltip("Enabled or disabled?")]
		public FsmBool enabled;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		

		
		public override void Reset()
		{
			enabled = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{			
			DoAction();
			
			if (!everyFrame) 
				Finish();
		}
		
		void DoAction()
		{			
			InventoryUI.Enabled=enabled.Value;
		}
	}
}
