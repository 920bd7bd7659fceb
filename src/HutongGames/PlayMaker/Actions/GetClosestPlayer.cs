/*
 * PlayMaker action that writes the player nearest to the source object into targetGameObject,
 * using Player.FindClosest on the source's transform, on entry and, with everyFrame, every frame.
 * The transform is cached and fetched again only when the owner target changes.
 */
using D2.Actors;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("D2")]
	[Tooltip("Get Closest player to object")]
	public class GetClosestPlayer : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Source we check near")]
		public FsmOwnerDefault sourceGameObject;
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("The game object with the target that is the closest")]
		public FsmGameObject targetGameObject;
		
		[Tooltip("Repeat every frame. Useful when changing over time.")]
		public bool everyFrame;

		private GameObject _go;
		private Transform _transform;
		
		public override void Reset()
		{
			sourceGameObject = null;
			targetGameObject = null;
			everyFrame = false;
		}

		public override void OnUpdate()
		{
			OnEnter();
		}
		
		public override void OnEnter()
		{
			GameObject sourceGO = Fsm.GetOwnerDefaultTarget(sourceGameObject);
			if (_go != sourceGO) {
				_go = sourceGO;
				_transform = (_go != null) ? _go.transform : null;
			}
			// If no source resolves, targetGameObject keeps its previous value.
			if(_transform != null) {
				var nearest = Player.FindClosest(_transform);
				// When no player is found, the variable is set to null rather than left unchanged.
				targetGameObject.Value = nearest != null ? nearest.gameObject : null;
			}		
			if (!everyFrame) {
				Finish();
			}
		}
	}
}
