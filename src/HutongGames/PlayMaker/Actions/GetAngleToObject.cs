/*
 * Stores the angle in degrees between an object's forward axis and the direction to a target
 * object. It is measured in late update, after Update has moved things.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Transform)]
	[Tooltip("Gets the Angle between a GameObject's forward axis and a Target's position")]
	public class GetAngleToObject : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The game object whose forward axis we measure from. If the target is dead ahead the angle will be 0.")]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("The target object to measure the angle to. Or use target position.")]
		public FsmGameObject targetObject;

		[Tooltip("Ignore height differences when calculating the angle.")]
		public FsmBool ignoreHeight;

		[Tooltip("Store the angle in a float variable.")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmFloat storeAngle;

		[Tooltip("Repeat every frame.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			gameObject = null;
			targetObject = null;
			ignoreHeight = true;
			storeAngle = null;
			everyFrame = false;
		}
		
		public override void OnLateUpdate()
		{
			DoGetAngleToTarget();
			
			if (!everyFrame)
			{
				Finish();
			}
		}
		
		private void DoGetAngleToTarget()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null)
				return;
			
			var target = targetObject.Value;
			if (target == null)
				return;
			
			var targetPosition = target.transform.position;
			
			// ignore height
			if (ignoreHeight.Value)
				targetPosition.y = go.transform.position.y;
			
			var diff = (targetPosition - go.transform.position).normalized;
			
			// Vector3.Angle returns 0 to 180 with no sign for side: a target directly behind gives
			// 180, and one to either side at the same height gives 90.
			storeAngle.Value = Vector3.Angle(diff, go.transform.TransformDirection(Vector3.forward));
		}
	}
}
