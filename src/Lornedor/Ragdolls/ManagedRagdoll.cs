/*
 * Drives a set of managed joints as one ragdoll, passing enable, restore and force calls to each
 * joint.
 */
using UnityEngine;

namespace Lornedor.Ragdolls {
	[AddComponentMenu("Lornedor/Ragdoll/Managed Ragdoll")]
	public class ManagedRagdoll : Ragdoll {
		public ManagedJoint[] joints = new ManagedJoint[0];
		
		void Awake() {
			eMonobehaviour_Awake();
			
			// An empty list in the inspector falls back to every ManagedJoint below this object.
			if (joints.Length == 0) joints = GetComponentsInChildren<ManagedJoint>(); 
		}
		
		void OnDisable () {
			foreach (var joint in joints) joint.enabled = false;
		}
		void OnEnable () {
			foreach (var joint in joints) joint.enabled = true;
			
			// Each joint gets a velocity change of 10 units along this object's backward axis,
			// scaled by that joint's own forceWeight.
			var d = Transform.TransformDirection(Vector3.back);
			d *= 10f;
			AddForce(d, ForceMode.VelocityChange);
		}
		public void Restore() {
			foreach (var joint in joints)
				joint.Restore();
		}
		public void AddForce (Vector3 force, ForceMode forceMode) {
			foreach (var joint in joints)
				joint.AddForce(force, forceMode);
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode forceMode) {
			foreach (var joint in joints)
				joint.AddForceAtPosition(force, position, forceMode);
		}
	}
}
