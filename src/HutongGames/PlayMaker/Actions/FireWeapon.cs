using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.Itemized;
using D2;
using D2.Inventory;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// The Unity-style methods here are not called by the state machine, so this action does
	/// nothing.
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
	}
}
