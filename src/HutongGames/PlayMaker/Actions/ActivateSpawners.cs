/*
 * PlayMaker action that enables every EnemySpawn on the target object and its children. Spawners
 * are looked up only when TargetValid sees a new target, then kept for later calls.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using D2.Actors;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Activates any spawners on this object or any of it's children")]
	public class ActivateSpawners : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The target.")]
		public FsmOwnerDefault gameObject;
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;

		private GameObject _target;
		/// <summary>
		/// Starts empty, so DoAction does nothing until a target has been cached.
		/// </summary>
		private EnemySpawn[] spawners = new EnemySpawn[]{};
		
		public override void Reset()
		{
			gameObject = null;
		}
		
		/// <summary>
		/// Only reached with everyFrame; it reuses the cached spawners without checking the target
		/// again.
		/// </summary>
		public override void OnUpdate()
		{
			DoAction();
		}
		
		public override void OnEnter()
		{
			if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
			{
				DoAction();
			}
			
			if (!everyFrame)
			{
				Finish();
			}
		}
		
		void DoAction() {
			if(spawners.Length == 0)
				return;
			foreach(EnemySpawn spawn in spawners)
				spawn.enabled = true;
		}

		private void CacheTarget()
		{
			if (_target == null)
			{
				return;
			}
			spawners = _target.GetComponentsInChildren<EnemySpawn>();
		}

		protected bool TargetValid(GameObject target)
		{
			// Comparing with the cached object means GetComponentsInChildren runs only when the
			// target changes.
			if (_target != target)
			{
				_target = target;
				CacheTarget();
			}
			return _target != null;
		}
	}
}
