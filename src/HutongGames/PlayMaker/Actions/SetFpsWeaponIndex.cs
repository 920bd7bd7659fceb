using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("FPS")]
	[Tooltip("Sets the current weapon index")]
	public class SetFpsWeaponIndex : FsmStateAction
	{
		[RequiredField]
		public FsmInt weaponIndex;

		public override void OnEnter()
		{
			// Makes current the equipped weapon with this index, which the controllers then wield.
			D2.Inventory.Itemized.Weapon.Current = D2.Inventory.Itemized.Weapon.Available.Find(weapon => weapon.index == weaponIndex.Value);

			Finish();
		}
	}
}
