/*
 * PlayMaker action that opens or closes the Room exits on its target, chosen by exitsType, then
 * finishes at once. The Room lookup is cached and redone only when the target object changes.
 */
using Lornedor.Dungeons.Random;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Sets a room exits as open or closed")]
	public class SetRoomExitsState : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Target Room")]
		public FsmOwnerDefault gameObject;
		private GameObject _go;
		private Room _room;

		[Tooltip("Should exits be opened or closed")]
		[RequiredField]
		public FsmBool open;

		[Tooltip("Type of exits")]
		public Exit.ExitType exitsType;

		public override void Reset ()
		{
			gameObject = null;
			open = true;
			exitsType = Exit.ExitType.Any;
		}
		
		public override void OnEnter ()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget (gameObject);
			
			if (_go != go) {
				_go = go;
				_room = (_go != null) ? _go.GetComponent<Room> () : null;
			}
			
			if (_room != null) {
				// Each exit opens or closes together with its partner on the attached room,
				// because SetExitsOpen goes through the recursive SetOpen.
				_room.SetExitsOpen (_room.Exits (exitsType), open.Value);
			}
			
			Finish ();
		}
	}
}
