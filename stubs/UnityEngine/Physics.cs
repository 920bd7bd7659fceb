// Stand-in for UnityEngine's Physics, RaycastHit and CollisionFlags (engine not available here): only the members the game calls.
// Choices: casts and OverlapSphere see triggers too (the old engine's default) but never disabled colliders; trigger
// enter / exit is sent for every overlapping pair with a trigger, with or without a Rigidbody; blocking (controllers and
// bodies) uses world boxes, spheres included; OnCollisionEnter carries no Collision (the game's handlers take none).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>
	/// What a cast hit.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	/// <summary>
	/// Scene queries, and the per-frame step: bodies, then trigger overlaps.
	/// </summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4, AllLayers = ~0;
		private const float Skin = 1e-3f;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		private static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();
		private static HashSet<long> contacts = new HashSet<long>();

		/// <summary>
		/// A collider's world shape for one pass: its box, and its radius when it is a sphere (else -1).
		/// </summary>
		internal struct Shape
		{
			public Collider c;
			public Bounds box;
			public float r;
			public Rigidbody body;
		}

		internal static List<Collider> Colliders () { return Engine.Live<Collider>().Where(c => c.enabled).ToList(); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, 0, out hitInfo, distance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, 0, out hitInfo, distance, layerMask);
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Cast(start, end - start, 0, out hitInfo, (end - start).magnitude, layerMask);
		}

		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, radius, out hitInfo, distance, layerMask);
		}

		/// <summary>
		/// Colliders on the mask whose shape reaches into the sphere.
		/// </summary>
		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = AllLayers)
		{
			Shape probe = new Shape { box = new Bounds(position, Vector3.one * radius * 2), r = radius };
			return Colliders().Where(c => OnMask(c, layerMask) && Overlap(probe, c.shape)).ToArray();
		}

		private static bool OnMask (Collider c, int mask) { return ((1 << c.gameObject.layer) & mask) != 0; }

		/// <summary>
		/// Nearest hit of a sphere of the radius (0: a ray) moved along direction; shapes around the origin are not hit.
		/// </summary>
		private static bool Cast (Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float distance, int mask)
		{
			hit = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (!OnMask(c, mask)) continue;
				Shape s = c.shape;
				if (!Hit(s, origin, d, radius, out float t, out Vector3 n) || t > distance) continue;
				distance = t;
				found = true;
				Vector3 at = origin + d * t;
				Vector3 point = radius == 0 ? at : s.r >= 0 ? s.box.center + n * s.r : s.box.ClosestPoint(at);
				hit = new RaycastHit { point = point, normal = n, distance = t, collider = c };
			}
			return found;
		}

		/// <summary>
		/// Entry distance and normal of the ray against the shape grown by radius.
		/// </summary>
		private static bool Hit (Shape s, Vector3 o, Vector3 d, float radius, out float t, out Vector3 n)
		{
			t = 0;
			n = Vector3.zero;
			if (s.r >= 0)
			{
				float big = s.r + radius;
				Vector3 oc = o - s.box.center;
				float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - big * big, disc = b * b - cc;
				if (cc < 0 || disc < 0 || b > 0) return false;
				t = -b - Mathf.Sqrt(disc);
				n = (o + d * t - s.box.center) / big;
				return true;
			}
			Vector3 lo = s.box.min - Vector3.one * radius, hi = s.box.max + Vector3.one * radius;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				if (Math.Abs(d[a]) < 1e-8f)
				{
					if (o[a] < lo[a] || o[a] > hi[a]) return false;
					continue;
				}
				float t1 = (lo[a] - o[a]) / d[a], t2 = (hi[a] - o[a]) / d[a];
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					n = Vector3.zero;
					n[a] = -Math.Sign(d[a]);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0;
		}

		/// <summary>
		/// Whether two shapes overlap (touching is not overlapping).
		/// </summary>
		private static bool Overlap (Shape a, Shape b)
		{
			if (a.r >= 0 && b.r >= 0) return (a.box.center - b.box.center).sqrMagnitude < (a.r + b.r) * (a.r + b.r);
			if (a.r >= 0 || b.r >= 0)
			{
				Shape sphere = a.r >= 0 ? a : b, box = a.r >= 0 ? b : a;
				return (box.box.ClosestPoint(sphere.box.center) - sphere.box.center).sqrMagnitude < sphere.r * sphere.r;
			}
			Vector3 lo = a.box.min, hi = a.box.max, olo = b.box.min, ohi = b.box.max;
			return lo.x < ohi.x && hi.x > olo.x && lo.y < ohi.y && hi.y > olo.y && lo.z < ohi.z && hi.z > olo.z;
		}

		/// <summary>
		/// Moves a box by motion, y then x then z, stopping at the solids ahead. When blocked sideways after landing,
		/// a solid whose top is at most step above the box's bottom is climbed. Returns the movement made.
		/// </summary>
		internal static Vector3 Sweep (Bounds box, Vector3 motion, List<Shape> solids, float step, out CollisionFlags flags, List<Collider> hits)
		{
			flags = CollisionFlags.None;
			Vector3 moved = Vector3.zero;
			foreach (int a in new[] { 1, 0, 2 })
			{
				float d = Allowed(box, a, motion[a], solids, out Shape hit);
				float lift = hit.c != null ? hit.box.max.y - box.min.y : 0;
				if (a != 1 && lift > 0 && lift <= step && (flags & CollisionFlags.Below) != 0 && Allowed(box, 1, lift, solids, out Shape roof) >= lift)
				{
					Bounds up = box;
					up.center += Vector3.up * lift;
					float further = Allowed(up, a, motion[a], solids, out Shape next);
					if (Math.Abs(further) > Math.Abs(d))
					{
						box = up;
						moved.y += lift;
						d = further;
						hit = next;
					}
				}
				if (hit.c != null)
				{
					flags |= a != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					if (hits != null) hits.Add(hit.c);
				}
				moved[a] += d;
				Vector3 shift = Vector3.zero;
				shift[a] = d;
				box.center += shift;
			}
			return moved;
		}

		/// <summary>
		/// How far along axis a the box may go toward d: solids across its path whose near face is past its center stop it.
		/// </summary>
		private static float Allowed (Bounds b, int a, float d, List<Shape> solids, out Shape hit)
		{
			hit = default(Shape);
			Vector3 lo = b.min, hi = b.max, mid = b.center;
			foreach (Shape s in solids)
			{
				if (d == 0) break;
				Vector3 slo = s.box.min, shi = s.box.max;
				bool across = true;
				for (int o = 0; o < 3; o++) if (o != a && (slo[o] >= hi[o] - Skin || shi[o] <= lo[o] + Skin)) across = false;
				if (!across) continue;
				if (d > 0 && slo[a] >= mid[a] && slo[a] - hi[a] < d)
				{
					d = Math.Max(slo[a] - hi[a], 0);
					hit = s;
				}
				else if (d < 0 && shi[a] <= mid[a] && shi[a] - lo[a] > d)
				{
					d = Math.Min(shi[a] - lo[a], 0);
					hit = s;
				}
			}
			return d;
		}

		private static long Key (Object a, Object b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		/// <summary>
		/// The frame's physics step (run by Engine.Frame after FixedUpdate): moves the bodies, then sends trigger enter / exit.
		/// </summary>
		internal static void Simulate (float dt)
		{
			List<Shape> shapes = Colliders().Select(c => c.shape).ToList();
			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				if (body && !body.isKinematic) Step(body, dt, shapes, now);
			}
			contacts = now;
			Triggers(Colliders());
		}

		/// <summary>
		/// Integrates one body and moves it, stopped on the axes where its solid colliders meet others.
		/// </summary>
		private static void Step (Rigidbody body, float dt, List<Shape> shapes, HashSet<long> now)
		{
			body.Integrate(dt);
			List<Shape> own = shapes.Where(s => s.body == body && !s.c.isTrigger).ToList();
			Vector3 motion = body.velocity * dt;
			if (own.Count == 0)
			{
				body.transform.position += motion;
				return;
			}
			Bounds box = own[0].box;
			foreach (Shape s in own) box.Encapsulate(s.box);
			List<Collider> hits = new List<Collider>();
			Vector3 moved = Sweep(box, motion, shapes.Where(s => s.body != body && !s.c.isTrigger).ToList(), 0, out CollisionFlags flags, hits);
			body.transform.position += moved;
			for (int i = 0; i < shapes.Count; i++) if (shapes[i].body == body) shapes[i] = shapes[i].c.shape;
			Vector3 v = body.velocity;
			for (int a = 0; a < 3; a++) if (Math.Abs(moved[a] - motion[a]) > 1e-6f) v[a] = 0;
			body.velocity = v;
			foreach (Collider other in hits)
			{
				if (!now.Add(Key(body, other)) || contacts.Contains(Key(body, other))) continue;
				Engine.SendMessage(body.gameObject, "OnCollisionEnter", null);
				if (other) Engine.SendMessage(other.gameObject, "OnCollisionEnter", null);
			}
		}

		/// <summary>
		/// Pairs with a trigger that overlap now: new ones get OnTriggerEnter, lost ones OnTriggerExit, each side told of the other.
		/// </summary>
		private static void Triggers (List<Collider> all)
		{
			List<Shape> shapes = all.Select(c => c.shape).ToList();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < shapes.Count; i++)
			{
				if (!shapes[i].c.isTrigger) continue;
				for (int j = 0; j < shapes.Count; j++)
				{
					Shape a = shapes[i], b = shapes[j];
					if (i == j || (b.c.isTrigger && j < i) || a.c.gameObject == b.c.gameObject || (a.body != null && a.body == b.body)) continue;
					if (Overlap(a, b)) now[Key(a.c, b.c)] = new[] { a.c, b.c };
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in now) if (!before.ContainsKey(pair.Key)) Tell(pair.Value, "OnTriggerEnter");
			foreach (KeyValuePair<long, Collider[]> pair in before) if (!now.ContainsKey(pair.Key)) Tell(pair.Value, "OnTriggerExit");
		}

		private static void Tell (Collider[] pair, string message)
		{
			if (pair[0] && pair[0].gameObject) Engine.SendMessage(pair[0].gameObject, message, pair[1]);
			if (pair[1] && pair[1].gameObject) Engine.SendMessage(pair[1].gameObject, message, pair[0]);
		}
	}
}
