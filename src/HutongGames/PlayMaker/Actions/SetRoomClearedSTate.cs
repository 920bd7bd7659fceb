/*
 * PlayMaker action that writes the cleared value onto the target room's cleared flag on entry,
 * defaulting to true. A target without a Room is left alone. The Room lookup is repeated only when
 * the target object changes.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Sets room state of being cleared")]
	public class SetRoomClearedSTate : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Target Room")]
		public FsmOwnerDefault gameObject;

		GameObject _go = null;
		Room _room = null;

		[Tooltip("Should room be cleared")]
		[RequiredField]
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
				this._room.cleared = this.cleared.Value;
			}
			
			Finish ();
		}
	}
}
