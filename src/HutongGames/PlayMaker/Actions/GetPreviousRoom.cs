/*
 * PlayMaker action that stores the GameObject of Room.Previous in a variable on entry, or null
 * when there is no previous room, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Gets the previous room")]
	public class GetPreviousRoom : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		public FsmGameObject gameObject;
		
		public override void Reset ()
		{
			this.gameObject = null;
		}
		
		public override void OnEnter ()
		{
			gameObject.Value = Lornedor.Dungeons.Random.Room.Previous == null ? null : Lornedor.Dungeons.Random.Room.Previous.gameObject;
			Finish ();
		}
	}
}
