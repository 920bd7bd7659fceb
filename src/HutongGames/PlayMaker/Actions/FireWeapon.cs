using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.Itemized;
using D2;
using D2.Inventory;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// The Unity-style methods here are not called by the state machine; OnEnter fires the
	/// player controller's wielded weapons once.
	/// </summary>
	[ActionCategory("D2")]
	[Tooltip("Fires a weapon")]
	public class FireWeapon : LornedorFsmAction
	{
		void Awake()
		{
		}
		
		void Start()
		{
		}
		
		void Update()
		{		
			
		}
		
		public override void OnEnter()
		{
			eFPS_Controller controller = Object.FindObjectOfType(typeof(eFPS_Controller)) as eFPS_Controller;
			if (controller != null)
				foreach (eFPS_Weapon weapon in controller.activeWeapons)
					weapon.Fire();
			
			Finish();
		}
	}
}
