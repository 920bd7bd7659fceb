/*
 * PlayMaker action that shows or hides the exit blocks of the target room on entry. It asks the
 * Room for its exits of exitsType and passes them, with visible, to SetExitsBlock. The defaults
 * are all exits and visible. A target without a Room does nothing, and the lookup is kept per
 * target object.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Sets a room exits as open or closed")]
	public class SetRoomBlocksState : FsmStateAction
	{
		[Tooltip("Target Room")]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		GameObject _go = null;
		Room _room = null;

		[Tooltip("Should exits blocks be shown or hidden")]
		[RequiredField]
		public FsmBool visible;

		[Tooltip("Type of exits")]
		public Exit.ExitType exitsType;

		public override void Reset ()
		{
			this.gameObject = null;
			this.visible = true;
			exitsType = Exit.ExitType.Any;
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
				this._room.SetExitsBlock(this._room.Exits(this.exitsType), this.visible.Value);
			}
			
			Finish ();
		}
	}
}
