/*
 * PlayMaker action that makes the target's Room the value of Room.Current on entry. A target
 * without a Room leaves Room.Current unchanged. The component lookup is kept until the target
 * object changes.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Sets a room as current, invalidating previous room")]
	public class SetCurrentRoom : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;

		GameObject _go = null;
		Room _room = null;

		public override void Reset ()
		{
			this.gameObject = null;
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
				Room.Current = this._room;
			}

			Finish ();
		}
	}
}
