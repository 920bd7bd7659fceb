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
			// Writes a static, so the index applies to every controller.
			eFPS_Controller.WeaponIndex = weaponIndex.Value;

			Finish();
		}
	}
}
