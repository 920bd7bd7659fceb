/*
 * PlayMaker action that turns on a PickupSpawner taken from the target itself or, with
 * searchChildren, from the target or its children. It only ever enables; nothing here disables a
 * spawner.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Lornedor;
using D2.Inventory.Pickups;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Enables a pickup spawner")]
	public class AuthorizeItemSpawner : LornedorFsmAction
	{
		[CheckForComponent(typeof(PickupSpawner))]
		[RequiredField()]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("Search children of object for this as well")]
		public bool searchChildren;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		
		PickupSpawner cachedObject;
		
		public override void Reset()
		{
			gameObject = null;
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
				DoAction();
			
			if (!everyFrame)
				Finish();
		}
		
		void DoAction()
		{
			if (cachedObject == null)
				return;
			
			cachedObject.enabled = true;
		}
		
		protected override void CacheTarget(GameObject target)
		{
			// GetComponentInChildren checks the target itself before its children.
			cachedObject = target == null ? null : searchChildren ? target.GetComponentInChildren<PickupSpawner>() : target.GetComponent<PickupSpawner>();
		}
	}
}
