/*
 * PlayMaker action that asks the Floor singleton to generate a floor with pathSize main-path rooms
 * (default 5) on state entry, and finishes in the same frame.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Dungeon")]
	[Tooltip("Begins the floor generation")]
	public class GenerateFloor : FsmStateAction
	{
		[RequiredField]
		[Tooltip("How many rooms should be in the main path")]
		public FsmInt pathSize;

		public override void Reset ()
		{
			pathSize = 5;
		}

		public override void OnEnter ()
		{
			Floor.Singleton.Generate(pathSize.Value);
			
			Finish ();
		}
	}
}
