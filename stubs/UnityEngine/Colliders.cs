// Stand-in for UnityEngine's colliders and CharacterController (engine not available here): only the members the game calls.
// Shapes are world boxes (the box around a rotated shape), spheres stay spheres; controllers are their boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A shape in the world that casts hit and that blocks or triggers.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// World axis-aligned box around the shape.
		/// </summary>
		public Bounds bounds { get { return World(); } }

		public Vector3 ClosestPointOnBounds (Vector3 position) { return bounds.ClosestPoint(position); }

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual Bounds World () { return new Bounds(transform.position, Vector3.zero); }

		/// <summary>
		/// World radius when the shape is a sphere (centred on the bounds), else -1.
		/// </summary>
		internal virtual float WorldRadius () { return -1; }

		internal Physics.Shape shape { get { return new Physics.Shape { c = this, box = World(), r = WorldRadius(), body = attachedRigidbody }; } }

		/// <summary>
		/// World box of a local box (center, size) under the transform: rotated, scaled, then boxed again.
		/// </summary>
		internal Bounds Box (Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 half = Vector3.Scale(size, t.lossyScale) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 e = Abs(r * new Vector3(half.x, 0, 0)) + Abs(r * new Vector3(0, half.y, 0)) + Abs(r * new Vector3(0, 0, half.z));
			return new Bounds(t.TransformPoint(center), e * 2);
		}

		private static Vector3 Abs (Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		/// <summary>
		/// Size of a capsule of the given radius and height along axis (0 x, 1 y, 2 z).
		/// </summary>
		internal static Vector3 CapsuleSize (float radius, float height, int axis)
		{
			Vector3 size = Vector3.one * radius * 2;
			size[axis] = Math.Max(height, radius * 2);
			return size;
		}
	}

	/// <summary>
	/// Box collider: a local box.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds World () { return Box(center, size); }
	}

	/// <summary>
	/// Sphere collider: radius scaled by the largest axis of the object's scale.
	/// </summary>
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override float WorldRadius ()
		{
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal override Bounds World () { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius() * 2); }
	}

	/// <summary>
	/// Upright capsule moved by Move, which stops at solid colliders and climbs steps up to stepOffset.
	/// </summary>
	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f, stepOffset = 0.3f;
		public Vector3 center = Vector3.zero;
		[NonSerialized] private bool grounded;
		[NonSerialized] private Vector3 moved;

		public bool isGrounded { get { return grounded; } }

		public Vector3 velocity { get { return moved; } }

		internal override Bounds World () { return Box(center, CapsuleSize(radius, height, 1)); }

		/// <summary>
		/// Moves by motion (vertical first, then x, then z), blocked by enabled solid colliders outside its own hierarchy.
		/// </summary>
		public CollisionFlags Move (Vector3 motion)
		{
			Transform self = transform;
			List<Physics.Shape> solids = Physics.Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(self)).Select(c => c.shape).ToList();
			Vector3 delta = Physics.Sweep(bounds, motion, solids, stepOffset, out CollisionFlags flags, null);
			self.position += delta;
			grounded = (flags & CollisionFlags.Below) != 0;
			moved = Time.deltaTime > 0 ? delta / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}
}
