/*
 * PlayMaker action that copies the target room's cleared flag into a bool variable on entry, then
 * finishes. The Room is looked up only when the target changes. With no Room, the variable keeps
 * its earlier value.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Gets room state of being cleared")]
	public class GetRoomClearedState : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Target Room")]
		public FsmOwnerDefault gameObject;
		

		GameObject _go = null;
		Room _room = null;
		
		[UIHint(UIHint.Variable)]
		public FsmBool cleared;
		
		public override void Reset ()
		{
			this.gameObject = null;
			this.cleared = true;
		}
		
		public override void OnEnter ()
		{
			GameObject go = this.Fsm.GetOwnerDefaultTarget(this.gameObject);
			if(this._go != go)
			{
				this._go = go;
				this._room = (this._go != null) ? this._go.GetComponent<Room>() : null;
			}
			
			if(this._room != null)
			{
				this.cleared.Value = this._room.cleared;
			}
			
			Finish ();
		}
	}
}
