/*
 * PlayMaker action that stores the GameObject of Room.Current in a variable on entry, or null when
 * there is no current room, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Gets the current room")]
	public class GetCurrentRoom : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		public FsmGameObject gameObject;

		public override void Reset ()
		{
			this.gameObject = null;
		}

		public override void OnEnter ()
		{
			gameObject.Value = Lornedor.Dungeons.Random.Room.Current == null ? null : Lornedor.Dungeons.Random.Room.Current.gameObject;
			Finish ();
		}
	}
}
