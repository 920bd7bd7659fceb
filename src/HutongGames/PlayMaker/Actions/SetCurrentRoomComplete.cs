/*
 * PlayMaker action that triggers Room.Event_Complete when its state is entered, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Fires off the room complete event")]
	public class SetCurrentRoomComplete : FsmStateAction
	{
		public override void OnEnter ()
		{
			Lornedor.Dungeons.Random.Room.Event_Complete.Trigger();
			Finish ();
		}
	}
}
