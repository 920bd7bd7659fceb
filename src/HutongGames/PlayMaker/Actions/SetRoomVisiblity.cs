/*
 * PlayMaker action that shows or hides a room and the rooms reachable from it through occupied
 * exits, up to tierSize steps away, then finishes at once. A negative tierSize ignores the target
 * and applies to every room on the floor.
 */
using Lornedor.Dungeons.Random;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Sets a room visiblity and rooms connected to it")]
	[ActionCategory("Dungeon")]
	public class SetRoomVisiblity : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Target Room")]
		public FsmOwnerDefault gameObject;
		GameObject _go;
		Room _room;

		[RequiredField]
		[Tooltip ("How many rooms from the current should be toggled (-1 for all rooms)")]
		public FsmInt tierSize;

		[RequiredField]
		[Tooltip("Should be visible or not")]
		public FsmBool visible;

		public override void Reset ()
		{
			gameObject = null;
			tierSize = 1;
			visible = true;
		}
		
		public override void OnEnter ()
		{
			if (tierSize.Value < 0) {
				// Every room is set with depth 1, so each neighbour is set more than once, always
				// with the same value.
				foreach (Room room in Floor.Singleton.rooms) {
					room.SetVisiblity (visible.Value, 1);
				}
			} else {
				GameObject go = Fsm.GetOwnerDefaultTarget (gameObject);
			
				if (_go != go) {
					_go = go;
					_room = (_go != null) ? _go.GetComponent<Room> () : null;
				}
			
				if (_room != null) {
					_room.SetVisiblity (visible.Value, tierSize.Value);
				}
			}

			Finish ();
		}
	}
}
