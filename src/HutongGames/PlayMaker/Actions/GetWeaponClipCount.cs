/*
 * PlayMaker action that writes the current weapon's clip into countVar, or 0 with no current
 * weapon, on entry and, with everyFrame, on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.Itemized;
using D2;
using D2.Inventory;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Get amount of ammo in current weapon")]
	public class GetWeaponClipCount : FsmStateAction
	{		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt countVar;
		
		[Tooltip("Repeat every frame. Useful when changing over time.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			// Assigning an int relies on PlayMaker's implicit conversion to FsmInt.
			countVar = 0;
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
		
		void DoAction()
		{
			countVar.Value = (Weapon.Current == null ? 0 : Weapon.Current.clip);
		}
	}
}
