using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
	/// <summary>
	/// Creates a child at the parent's origin with identity rotation and unit scale.
	/// </summary>
	public static Transform CreateChild(this Transform source, string thisName)
	{
		Transform thisChild = new GameObject(thisName).transform;
		
		// The parent is set first so the resets below are relative to the new parent.
		thisChild.parent = source;
		thisChild.localPosition = Vector3.zero;
		thisChild.localRotation = Quaternion.identity;
		thisChild.localScale = Vector3.one;
		
		return thisChild;
	}
	
	public static Transform CreateChild(this Transform source)
	{
		return source.CreateChild("Child");
	}
	
	/// <summary>
	/// Sets this transforms local position, rotation, scale beloning to the target transform.
	/// </summary>
	public static void MimicLocal(this Transform source, Transform target)
	{
		// A null target leaves the source unchanged.
		if (target == null) return;
		
		source.localPosition = target.localPosition;
		source.localRotation = target.localRotation;
		source.localScale = target.localScale;
	}
	
	/// <summary>
	/// Sets this transforms world position, rotation, scale beloning to the target transform.
	/// </summary>
	public static void Mimic(this Transform source, Transform target)
	{
		if (target == null) return;
		
		source.position = target.position;
		source.rotation = target.rotation;
		// Only local scale is copied, because a transform has no settable world scale.
		source.localScale = target.localScale;
	}

	public static void Mimic(this Transform source, Transform target, bool withScale)
	{
		if (target == null) return;
		
		source.position = target.position;
		source.rotation = target.rotation;
		if (withScale) source.localScale = target.localScale;
	}
	
	/// <summary>
	/// Restores identity local position, rotation and scale.
	/// </summary>
	public static void ResetLocal(this Transform source)
	{
		source.localPosition = Vector3.zero;
		source.localRotation = Quaternion.identity;
		source.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Same as ResetLocal but keeps the local scale.
	/// </summary>
	public static void ResetLocalSpatial(this Transform source)
	{
		source.localPosition = Vector3.zero;
		source.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Returns list of all root child transforms.
	/// </summary>
	/// <param name="source"></param>
	/// <returns>A list of transforms</returns>
	public static List<Transform> ChildList(this Transform source)
	{
		List<Transform> result = new List<Transform>();
		
		foreach (Transform item in source)
		{
			result.Add(item);
		}
		
		return result;
	}
}
