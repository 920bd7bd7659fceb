// Stand-in for UnityEngine's Transform (engine not available here): the parent / child hierarchy and its maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Position, rotation and scale of a GameObject, relative to its parent.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		[System.NonSerialized] internal Transform parentValue;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// In this stub localPosition, localRotation and localScale are plain public fields; in
		/// Unity they are properties.
		/// </summary>
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent (Transform value, bool worldPositionStays = true)
		{
			if (ReferenceEquals(value, parentValue)) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = value;
			if (value != null) value.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
		}

		private static float Div (float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 position
		{
			get { return parentValue != null ? parentValue.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentValue != null ? parentValue.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentValue != null ? parentValue.rotation * localRotation : localRotation; }
			set { localRotation = parentValue != null ? Quaternion.Inverse(parentValue.rotation) * value : value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue != null ? Vector3.Scale(parentValue.lossyScale, localScale) : localScale; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform root { get { return parentValue != null ? parentValue.root : this; } }

		public int childCount { get { return children.Count; } }

		public int GetChildCount () { return children.Count; }

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }

		public bool IsChildOf (Transform other)
		{
			for (Transform t = this; t != null; t = t.parentValue) if (t == other) return true;
			return false;
		}

		/// <summary>
		/// Finds a child by name, or by a path of names joined with '/'.
		/// </summary>
		public Transform Find (string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.Find(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return parentValue != null ? parentValue.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((parentValue != null ? parentValue.InverseTransformPoint(point) : point) - localPosition);
			return new Vector3(Div(local.x, localScale.x), Div(local.y, localScale.y), Div(local.z, localScale.z));
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * turn;
			else rotation = turn * rotation;
		}

		public void Rotate (Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt (Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0) rotation = Quaternion.LookRotation(direction, worldUp);
		}
	}
}
