/*
 * PlayMaker action that starts the RoomEncounterEvent on the owner-default target when its state
 * is entered, then finishes at once. A null target skips the call.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	// Fires off an encounter
	[ActionCategory("Dungeon")]
	[Tooltip("Fires off an encounter")]
	public class BeginRoomEncounter : FsmStateAction
	{
		[CheckForComponent(typeof(Lornedor.Dungeons.Random.RoomEncounterEvent))]
		[RequiredField]
		[Tooltip("The target. An encounter event is required")]
		public FsmOwnerDefault gameObject;
		private Lornedor.Dungeons.Random.RoomEncounterEvent cachedObject;
		

		private GameObject _target;


		
		public override void OnEnter()
		{
			if (this.TargetValid(this.Fsm.GetOwnerDefaultTarget(this.gameObject)))
			{
				this.DoAction ();
			}
			Finish ();
		}
		
		private void DoAction()
		{
			if(cachedObject == null) return;
			
			cachedObject.Begin();
		}

		void CacheTarget()
		{
			if(this._target == null) return;
			
			this.cachedObject = this._target.GetComponent<Lornedor.Dungeons.Random.RoomEncounterEvent>();
		}

		protected bool TargetValid (GameObject target)
		{
			// The component is looked up again only when the target object differs from the last
			// one seen, so repeat entries with the same object skip GetComponent.
			if (this._target != target)
			{
				this._target = target;
				this.CacheTarget();
			}
			return this._target != null;
		}
	}
}
