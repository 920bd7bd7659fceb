/*
 * PlayMaker action that triggers Floor.Event_FloorCompleted on state entry and finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Sets the floor to be complete")]
	public class SetFloorComplete : FsmStateAction
	{
		public override void OnEnter ()
		{
			Lornedor.Dungeons.Random.Floor.Event_FloorCompleted.Trigger();
			Finish ();
		}
	}
}
