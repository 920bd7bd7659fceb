/*
 * Targets add themselves to a shared static list while enabled. The static queries test those
 * targets against a horizontal field of view around a source transform and return either the
 * nearest one or all that pass. The _isActive flag keeps each target in the list at most once.
 */
using UnityEngine;
using Lornedor;
using System.Collections.Generic;

[AddComponentMenu("eFPS/Pitch Target")]
public class eFPS_Target : eMonobehaviour 
{
	public static List<eFPS_Target> ActiveTargets = new List<eFPS_Target>();

  private bool _isActive;
 
  //----------------------- Public Methods ---------------------

	void OnEnable()
	{
		Activate();
	}

	void OnDisable()
	{
		Deactivate();
	}
  
	void Activate()
	{
		// Activate can only add an entry while the flag is clear, and Deactivate can only remove
		// one while it is set, so the list never holds duplicates.
		if(_isActive)
			return;
		_isActive = true;
		ActiveTargets.Add(this);
	}
 

	void Deactivate()
	{
		if(!_isActive)
			return;

		ActiveTargets.Remove(this);
		_isActive = false;
	}
	
	public static eFPS_Target FindClosest (Transform source, float fov)
	{
		if (ActiveTargets.Count == 0)
			return null;
		
		// fov is the full width of the cone, so half of it is allowed on each side of forward. For
		// example, 60 allows up to 30 degrees left or right.
		fov *= .5f;
		
		Vector3 sourcePosition = source.position;
		Vector3 sourceDirection = eVector3.ResetElevation(source.TransformDirection(Vector3.forward));
		Vector3 targetDirection, reducedDirection;
		float angle;
		float distanceSQR;
		// This holds the best squared distance found so far. Starting at Infinity lets the first
		// target in view always win.
		float distance = Mathf.Infinity;
		eFPS_Target target = null;

		foreach (eFPS_Target item in ActiveTargets)
		{
			targetDirection =  item.Transform.position - sourcePosition;
			// Elevation is removed from both directions, so only the horizontal angle is tested
			// (a pitched source keeps its target) while distance still counts height.
			reducedDirection = eVector3.ResetElevation(targetDirection);
			reducedDirection.Normalize();
			angle = Vector3.Angle(sourceDirection, reducedDirection);
			if(angle > fov)
				continue;
			distanceSQR = targetDirection.sqrMagnitude;
			// Ties keep whichever target came first in list order.
			if(distanceSQR >= distance)
				continue;
			target = item;
			distance = distanceSQR;
		}
		
		return target;
	}

	public static Transform FindClosestTransform (Transform source, float fov)
	{
		eFPS_Target target = FindClosest(source, fov);
		return target == null ? null : target.Transform;
	}

	/// <summary>
	/// The same angle test as FindClosest, with no distance check. This returns an empty array
	/// rather than null when no target is in view.
	/// </summary>
	public static eFPS_Target[] Find (Transform source, float fov)
	{
		List<eFPS_Target> result = new List<eFPS_Target>();
		if (ActiveTargets.Count == 0)
			return result.ToArray();
		
		fov *= .5f;

		Vector3 sourcePosition = source.position;
		Vector3 sourceDirection = eVector3.ResetElevation(source.TransformDirection(Vector3.forward));
		Vector3 targetDirection, reducedDirection;
		float angle;

		foreach (eFPS_Target item in ActiveTargets)
		{
			targetDirection =  item.Transform.position - sourcePosition;
			reducedDirection = eVector3.ResetElevation(targetDirection);
			reducedDirection.Normalize();
			angle = Vector3.Angle(sourceDirection, reducedDirection);

			if(angle > fov)
				continue;

			result.Add(item);
		}

		return result.ToArray();
	}
}
