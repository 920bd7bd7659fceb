// Stand-in for UnityEngine's Rigidbody and ForceMode (engine not available here): only the members the game calls.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	/// <summary>
	/// A body moved by Physics.Simulate each frame unless kinematic. Rotational inertia is taken as the mass.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		[NonSerialized] internal Vector3 force, torque;

		/// <summary>
		/// Force and Acceleration act over the next step; Impulse and VelocityChange change velocity at once.
		/// </summary>
		public void AddForce (Vector3 value, ForceMode mode = ForceMode.Force)
		{
			Add(ref velocity, ref force, value, mode);
		}

		public void AddTorque (Vector3 value, ForceMode mode = ForceMode.Force)
		{
			Add(ref angularVelocity, ref torque, value, mode);
		}

		/// <summary>
		/// The force, plus the torque it makes about the body's position.
		/// </summary>
		public void AddForceAtPosition (Vector3 value, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(value, mode);
			AddTorque(Vector3.Cross(position - transform.position, value), mode);
		}

		/// <summary>
		/// Bodies never sleep here, so there is nothing to wake.
		/// </summary>
		public void WakeUp () { }

		private void Add (ref Vector3 speed, ref Vector3 pending, Vector3 value, ForceMode mode)
		{
			if (mode == ForceMode.Force) pending += value;
			else if (mode == ForceMode.Acceleration) pending += value * mass;
			else speed += mode == ForceMode.Impulse ? value / mass : value;
		}

		/// <summary>
		/// One step: pending forces, gravity, drag, then the velocities (the move itself is Physics.Simulate's).
		/// </summary>
		internal void Integrate (float dt)
		{
			velocity += force / mass * dt + (useGravity ? Physics.gravity * dt : Vector3.zero);
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity = (angularVelocity + torque / mass * dt) * Mathf.Clamp01(1 - angularDrag * dt);
			force = torque = Vector3.zero;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * transform.rotation;
		}
	}
}
