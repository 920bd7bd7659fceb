/*
 * Extension methods for Transform: creating named child objects with an identity local pose,
 * copying pose from another transform in local or world space, resetting local pose, and listing
 * children. The copy helpers return without change when the target is null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lornedor
{
	/// <summary>
	/// this class provides additional transform operations
	/// </summary>
	public static class eTransform 
	{
		public static Transform CreateChild (this Transform source, string thisName)
		{
			Transform instance = new GameObject(thisName).transform;
			// The parent is set before the local values are reset, so the child ends at the
			// parent's origin with matching orientation and unit local scale.
			instance.parent = source;
			instance.localPosition = Vector3.zero;
			instance.localRotation = Quaternion.identity;
			instance.localScale = Vector3.one;
			return instance;
		}
		
		public static Transform CreateChild (this Transform source)
		{
			return source.CreateChild("Child");
		}
		
		public static void MimicLocal (this Transform source, Transform target)
		{
			if (target == null) return;
			
			source.localPosition = target.localPosition;
			source.localRotation = target.localRotation;
			
			source.localScale = target.localScale;
		}
		
		public static void Mimic (this Transform source, Transform target)
		{
			if (target == null) return;
			
			source.position = target.position;
			source.rotation = target.rotation;
			// Position and rotation are copied in world space, but scale is copied as localScale
			// because Transform has no settable world scale.
			source.localScale = target.localScale;
		}
		
		public static void Mimic (this Transform source, Transform target, bool withScale)
		{
			if (target == null) return;
			
			source.position = target.position;
			source.rotation = target.rotation;
			if (withScale)
			{
				source.localScale = target.localScale;
			}
		}
		
		public static void ResetLocal (this Transform source)
		{
			source.localPosition = Vector3.zero;
			source.localRotation = Quaternion.identity;
			source.localScale = Vector3.one;
		}
		
		/// <summary>
		/// Unlike ResetLocal, this leaves localScale untouched.
		/// </summary>
		public static void ResetLocalSpatial (this Transform source)
		{
			source.localPosition = Vector3.zero;
			source.localRotation = Quaternion.identity;
		}
		
		public static List<Transform> ChildList (this Transform source)
		{
			List<Transform> list = new List<Transform>();
			// Enumerating a Transform yields only its direct children. The returned list is a
			// separate snapshot, so reparenting children while walking it does not change the
			// list.
			foreach (Transform item in source)
			{
				list.Add(item);
			}
			return list;
		}
	}
}
