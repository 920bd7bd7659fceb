/*
 * PlayMaker action that classifies the target room on entry and sends one of three events. It
 * sends noCapEvent when the target has no Room or its type is not Cap. It sends startCapEvent for
 * a cap with isStart set, and endCapEvent for any other cap. When the owner target is null, no
 * event is sent and the action just finishes.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Is this room a start or end cap")]
	public class GetRoomCapState : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Room))]
		[Tooltip("The target. A Room component is required")]
		public FsmOwnerDefault gameObject;

		[Tooltip("Room is Start Cap")]
		public FsmEvent startCapEvent;
		
		[Tooltip("Room is End Cap")]
		public FsmEvent endCapEvent;

		[Tooltip("Room is not a cap at all")]
		public FsmEvent noCapEvent;

		private Room cachedObject;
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
			if(cachedObject == null)
			{
				this.Fsm.Event(this.noCapEvent);
				return;
			}
			
			if(cachedObject.type != Room.Type.Cap)
			{
				this.Fsm.Event(this.noCapEvent);
				return;
			}
			
			if(cachedObject.isStart)
			{
				this.Fsm.Event(this.startCapEvent);
				return;
			}
			
			if(!cachedObject.isStart)
			{
				this.Fsm.Event(this.endCapEvent);
				return;
			}
		}
		
		void CacheTarget()
		{
			if(this._target == null) return;
			
			this.cachedObject = this._target.GetComponent<Room>();
		}
		
		protected bool TargetValid (GameObject target)
		{
			// The Room component is looked up again only when the target object changes.
			if (this._target != target)
			{
				this._target = target;
				this.CacheTarget();
			}
			return this._target != null;
		}
	}
}
