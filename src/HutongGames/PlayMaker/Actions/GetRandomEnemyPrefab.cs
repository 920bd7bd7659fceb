/*
 * Stores the game object of an enemy picked by Enemies.Random in an FsmGameObject variable, or
 * null when none is returned.
 */
using D2.Actors;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Get enemy prefab to spawn from available enemies")]
	public class GetRandomEnemyPrefab : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmGameObject gameObject;
		[Tooltip("Repeat every frame. Useful when changing over time.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			gameObject = null;
			everyFrame = false;
		}

		public override void OnUpdate()
		{
			OnEnter();
		}
		
		public override void OnEnter()
		{
			// A new pick is made on entering the state and, with everyFrame, every frame.
			Enemy enemy = Enemies.Random();
			gameObject.Value = enemy != null ? enemy.gameObject : null;

			if (!everyFrame) {
				Finish();
			}
		}
	}
}
