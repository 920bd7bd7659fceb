/*
 * Tilts the POV's pitch toward the nearest target within fov. While the player's look control is
 * enabled, Update asks eFPS_Target for the closest transform and writes the smoothed result of
 * PitchUpdate into pov.pitchAuto.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("eFPS/AutoPitch")]
public class eFPS_AutoPitch : eFPS_Monobehaviour
{
	public eFPS_POV pov;
	
	public static List<Transform> ActiveTargets = new List<Transform>();
	
	public float fov = 10.0f;
	
	public float smoothTimeIn = 0.2f;
	public float smoothTimeOut = 0.5f;
	
	public float pitchScale = 0.7f;
	public float pitchMax = 45.0f;
	
	private float pitchCurrent = 0.0f;
	private float pitchTarget = 0.0f;
	/// <summary>
	/// SmoothDamp velocity, kept between frames.
	/// </summary>
	private float pitchRef = 0.0f;

	private float smoothTimeCurrent;

	void Awake()
	{
		if(pov == null)
		{
			enabled = false;
			return;
		}
	}

	void Start()
	{
		Transform = pov.Transform;
	}

	void Update()
	{
		if(pov == null)
			return;

		if(pov.controller == null)
			return;
		
		if(!pov.controller.control.player.control.lookEnabled)
			return;

		// update

		pov.pitchAuto = PitchUpdate(eFPS_Target.FindClosestTransform(Transform, fov));
	}

	private float PitchUpdate(Transform currentTarget)
	{
		// set defaults

		pitchTarget = 0.0f;

		smoothTimeCurrent = smoothTimeOut;

		// determine the look target

		if(currentTarget != null)
		{
			// get target vector

			Vector3 tPos = currentTarget.position - Transform.position;

			// get orthogonal direction

			Vector3 orthogonal = tPos;

			orthogonal.y = 0.0f;
				
			orthogonal.Normalize();
			
			// get the target angle

			pitchTarget = Vector3.Angle(orthogonal, tPos) * pitchScale;
			
			// flip if below horizon

			if(tPos.y < 0.0f)
				pitchTarget = - pitchTarget;

			// Above pitchMax the target is dropped: 70 degrees scales to 49, which is above 45, so
			// pitch eases back to 0 with smoothTimeOut.
			if(pitchTarget <= pitchMax)
				smoothTimeCurrent = smoothTimeIn;
			else
			{
				pitchTarget = 0.0f;

				smoothTimeCurrent = smoothTimeOut;
			}
		}

		// smooth the angle to the target

		pitchCurrent = Mathf.SmoothDamp(pitchCurrent, pitchTarget, ref pitchRef, smoothTimeCurrent);

		return pitchCurrent;
	}
}
