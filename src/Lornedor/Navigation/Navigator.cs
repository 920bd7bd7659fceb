/*
 * Wraps an agent for the object this component sits on. It exposes a settable target and forwards
 * path and waypoint queries using the cached source and target transforms.
 */
using UnityEngine;

namespace Lornedor.Navigation {
	[AddComponentMenu("Lornedor/Navigation/Navigator")]
	public class Navigator : MonoBehaviour {
		public Agent agent = new Agent();
		
		private Transform targetTransform;
		private GameObject targetGameObject;
		
		public GameObject target {
			get { return targetGameObject; }
			set {
				// Assigning the same target again returns early, so the transform lookup runs only
				// when the target changes.
				if (targetGameObject == value) return;
				
				targetGameObject = value;
				targetTransform = (targetGameObject != null) ? targetGameObject.transform : null;
			}
		}
		
		private Transform sourceTransform;
		void Awake() {
			sourceTransform = transform;
		}
		
		void OnDrawGizmos() {
			agent.Draw(sourceTransform);
		}
		
		public bool hasPath {
			get { return agent.HasWayoint(sourceTransform, targetTransform); }
		}
		
		public Vector3 waypoint {
			get { return agent.waypoint; }
		}
	}
}
