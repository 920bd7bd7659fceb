/*
 * Sweeps a sphere from an object's position or a world point along a direction and shares the hit
 * with the FSM. It fills the chosen result variables and sends an event on a hit. The first cast
 * happens on entering; after that a countdown casts every Nth update, and an interval of 0
 * finishes the action after one cast.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Casts a sphere against all Colliders in the scene. Use either a Game Object or Vector3 world position as the origin of the ray. Use GetRaycastInfo to get more detailed info.")]
	[ActionCategory(ActionCategory.Physics)]
	public class Spherecast : FsmStateAction
	{
		[Tooltip("Start ray at game object position. \nOr use From Position parameter.")]
		public FsmOwnerDefault fromGameObject;
		
		[Tooltip("Start ray at a vector3 world position. \nOr use Game Object parameter.")]
		public FsmVector3 fromPosition;

		[Tooltip("Radius to cast sphere")]
		public FsmFloat radius;
		
		[Tooltip("A vector3 direction vector")]
		public FsmVector3 direction;

		[Tooltip("Cast the ray in world or local space. Note if no Game Object is specfied, the direction is in world space.")]
		public Space space;
		
		[Tooltip("The length of the ray. Set to -1 for infinity.")]
		public FsmFloat distance;

		[ActionSection("Result")]

		[Tooltip("Event to send if the ray hits an object.")]
		[UIHint(UIHint.Variable)]
		public FsmEvent hitEvent;
		
		[Tooltip("Set a bool variable to true if hit something, otherwise false.")]
		[UIHint(UIHint.Variable)]
		public FsmBool storeDidHit;

		[Tooltip("Store the game object hit in a variable.")]
		[UIHint(UIHint.Variable)]
		public FsmGameObject storeHitObject;
		
		[Tooltip("Get the world position of the ray hit point and store it in a variable.")]
		[UIHint(UIHint.Variable)]
		public FsmVector3 storeHitPoint;
		
		[Tooltip("Get the normal at the hit point and store it in a variable.")]
		[UIHint(UIHint.Variable)]
		public FsmVector3 storeHitNormal;
		
		[Tooltip("Get the distance along the ray to the hit point and store it in a variable.")]
		[UIHint(UIHint.Variable)]
		public FsmFloat storeHitDistance;

		[ActionSection("Filter")]

		[Tooltip("Set how often to cast a ray. 0 = once, don't repeat; 1 = everyFrame; 2 = every other frame... \nSince raycasts can get expensive use the highest repeat interval you can get away with.")]
		public FsmInt repeatInterval;
		
		[UIHint(UIHint.Layer)]
		[Tooltip("Pick only from these layers.")]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;
		
		[ActionSection("Debug")]
		
		[Tooltip("The color to use for the debug line.")]
		public FsmColor debugColor;

		[Tooltip("Draw a debug line. Note: Check Gizmos in the Game View to see it in game.")]
		public FsmBool debug;
		
		/// <summary>
		/// Updates left before the next cast; DoRaycast resets it to repeatInterval.
		/// </summary>
		private int repeat;
		private GameObject _go;
		private Transform _tf;

		public override void Reset()
		{
			fromGameObject = null;
			fromPosition = new FsmVector3 {UseVariable = true};
			direction = new FsmVector3 {UseVariable = true};
			space = Space.Self;
			distance = 100f;
			hitEvent = null;
			storeDidHit = null;
			storeHitObject = null;
			storeHitPoint = null;
			storeHitNormal = null;
			storeHitDistance = null;
			repeatInterval = 1;
			layerMask = new FsmInt[0];
			invertMask = false;
			debugColor = Color.yellow;
			debug = false;
		}

		public override void OnEnter()
		{
			DoRaycast();
			
			if (repeatInterval.Value == 0)
			{
				Finish();
			}
		}
		
		public override void OnUpdate()
		{
			// With interval 2, DoRaycast sets repeat to 2. The next update makes it 1 and skips,
			// and the one after makes it 0 and casts, so every second frame casts.
			repeat--;
			
			if(repeat==0)
			{
				DoRaycast();
			}
		}
		
		void DoRaycast()
		{
			repeat = repeatInterval.Value;

			// A distance of exactly 0 skips the cast entirely, leaving results from any earlier
			// cast unchanged.
			if (distance.Value == 0)
				return;
			
			GameObject go = Fsm.GetOwnerDefaultTarget(fromGameObject);
			if (_go != go) {
				_go = go;
				_tf = go != null ? go.transform : null;
			}
			Vector3 fromPos = go != null ? _tf.position : fromPosition.Value;
			
			var dist = Mathf.Infinity;
			// Any negative distance, such as the documented -1, casts with no limit.
			if (distance.Value > 0)
				dist = distance.Value;
			
			var dir = direction.Value;
			// Self space rotates the direction into the object's frame; with no object the
			// direction stays in world space. For example, (0,0,1) on an object turned 90 degrees
			// about Y becomes about (1,0,0).
			if (go != null && space == Space.Self) {
				dir = _tf.TransformDirection (direction.Value);
			}
			
			var width = radius.Value;
			RaycastHit hitInfo;
			Physics.SphereCast(fromPos, width, dir,out hitInfo,dist, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value));
			
			// The hit is copied to the FSM even on a miss, so later actions read the latest cast.
			Fsm.RaycastHitInfo = hitInfo;

			var didHit = hitInfo.collider != null;
			
			storeDidHit.Value = didHit;
			
			// On a miss only storeDidHit changes; object, point, normal and distance keep their
			// previous values.
			if (didHit)
			{
				storeHitObject.Value = hitInfo.collider.gameObject;
				storeHitPoint.Value = Fsm.RaycastHitInfo.point;
				storeHitNormal.Value = Fsm.RaycastHitInfo.normal;
				storeHitDistance.Value = Fsm.RaycastHitInfo.distance;
				Fsm.Event(hitEvent);
			}
			
			// The debug line is capped at 1000 units so an unlimited cast still draws a finite
			// segment.
			if (debug.Value)
			{
				var debugDistance = Mathf.Min(dist,1000);
				Debug.DrawLine(fromPos, fromPos + dir * debugDistance, debugColor.Value);
			}
		}
	}
}
