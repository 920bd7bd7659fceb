/*
 * One physics body of a managed ragdoll. It records its starting local transform on wake, moves
 * and collides only while enabled, freezes while disabled, and scales incoming forces by
 * forceWeight.
 */
using UnityEngine;

namespace Lornedor.Ragdolls {
	[AddComponentMenu("Lornedor/Ragdoll/Managed Joint")]
	[RequireComponent(typeof(Rigidbody))]
	[RequireComponent(typeof(Collider))]
	public class ManagedJoint : eMonobehaviour {
		public TransformSnapshot snapshot;
		private CharacterJoint joint;
		private Rigidbody jointParent;
		
		public float forceWeight = 1f;
		
		void Awake() {
			eMonobehaviour_Awake();
			snapshot = new TransformSnapshot(Space.Self);
			Transform.Save(snapshot);
			
			joint = GetComponent<CharacterJoint>();
			// The connected body is remembered so OnDisable can detach it and OnEnable can
			// reattach the same one.
			if (joint != null) jointParent = joint.connectedBody;
		}
		void OnDisable() {
			// kinematic is on, does not move
			Rigidbody.isKinematic = true;
			
			// disable collider, doesnt collide with other managed joints
			colliders.enabled = false;
			
			// joint parent, nothing has parent
			if (joint != null) joint.connectedBody = null;
		}
		void OnEnable() {
			// joint parent
			if (joint != null) joint.connectedBody = jointParent;
			
			// enable collider
			colliders.enabled = true;
			
			// disable kinematic, moves when force is applied
			Rigidbody.isKinematic = false;
			// Wakes the body so it responds at once after being kinematic.
			Rigidbody.WakeUp();
		}
		public void Restore() {
			if (snapshot == null) return;
			Transform.Restore(snapshot);
		}
		public void AddForce(Vector3 force, ForceMode forceMode) {
			// For example, forceWeight 0.5 halves a push of (0,0,10) to (0,0,5), and 0 ignores
			// forces entirely.
			Rigidbody.AddForce(force * forceWeight,forceMode);
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode forceMode) {
			Rigidbody.AddForceAtPosition(force*forceWeight, position, forceMode);
		}
	}
}
