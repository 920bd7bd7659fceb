using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lornedor.Navigation {
	/// <summary>
	/// Finds the shortest clear path from a source to a target, straight or through the waypoints
	/// of the current map, and gives the next point to head for.
	/// </summary>
	[Serializable]
	public class Agent {
		[NonSerialized] private List<Vector3> path = new List<Vector3>();
		
		/// <summary>
		/// The first point of the last path found: the target itself when it is in clear sight.
		/// </summary>
		public Vector3 waypoint { get; private set; }
		
		/// <summary>
		/// Marks the last path found, from the source on.
		/// </summary>
		public void Draw(Transform source) {
			if (source == null || path.Count == 0) return;
			
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(source.position, 0.25f);
			foreach (Vector3 point in path) Gizmos.DrawWireSphere(point, 0.25f);
		}
		
		/// <summary>
		/// Searches the shortest path over clear legs (Dijkstra) from source through any waypoints
		/// of Map.Current to target; true and waypoint set when there is one.
		/// </summary>
		public bool HasWayoint(Transform source, Transform target) {
			path.Clear();
			if (source == null || target == null) return false;
			
			List<Vector3> points = new List<Vector3>();
			points.Add(source.position);
			if (Map.Current != null) {
				foreach (Transform node in Map.Current.transform) points.Add(node.position);
			}
			points.Add(target.position);
			
			int count = points.Count;
			float[] cost = new float[count];
			int[] from = new int[count];
			bool[] done = new bool[count];
			for (int i = 1; i < count; i++) cost[i] = Mathf.Infinity;
			
			while (true) {
				int current = -1;
				for (int i = 0; i < count; i++) {
					if (!done[i] && cost[i] < Mathf.Infinity && (current < 0 || cost[i] < cost[current])) current = i;
				}
				
				if (current < 0) return false;
				if (current == count - 1) break;
				done[current] = true;
				
				for (int i = 1; i < count; i++) {
					float next = cost[current] + Vector3.Distance(points[current], points[i]);
					if (done[i] || next >= cost[i] || !Clear(points[current], points[i], source, target)) continue;
					cost[i] = next;
					from[i] = current;
				}
			}
			
			for (int i = count - 1; i > 0; i = from[i]) path.Insert(0, points[i]);
			waypoint = path[0];
			return true;
		}
		
		/// <summary>
		/// A leg is clear when no fixed solid collider crosses it: triggers, bodies, character
		/// controllers and the source's and target's own colliders do not block.
		/// </summary>
		static bool Clear(Vector3 start, Vector3 end, Transform source, Transform target) {
			RaycastHit hit;
			Vector3 direction = (end - start).normalized;
			float length = Vector3.Distance(start, end);
			float travelled = 0f;
			while (travelled < length && Physics.Linecast(start + direction * travelled, end, out hit)) {
				Collider collider = hit.collider;
				
				if (!collider.isTrigger && collider.attachedRigidbody == null && !(collider is CharacterController)
					&& !collider.transform.IsChildOf(source) && !collider.transform.IsChildOf(target)) return false;
				
				// Steps just inside the ignored collider; a cast from inside a collider does not hit it.
				travelled += hit.distance + 0.01f;
			}
			return true;
		}
	}
}
