/*
 * While looking is enabled, this writes PitchUpdate's result into the POV's pitchAuto every frame.
 * PitchUpdate eases a pitch value toward an angle derived from the first entry of targetsInView,
 * or toward zero when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Lornedor;

[AddComponentMenu("eFPS/Targeting")]
public class eFPS_Targeting : eFPS_Monobehaviour 
{
  public static List<eFPS_Target> ActiveTargets = new List<eFPS_Target>();

  public eFPS_POV pov;

  private float pitchCurrent;
  private float pitchTarget;
  private float pitchRef;
  private float smoothTimeCurrent;

  public List<eFPS_Target> targetsInView = new List<eFPS_Target>();

  public float maxYawAngle = 5f;
  public float smoothTimeIn = 0.2f;
  public float smoothTimeOut = 0.5f;
  public float pitchScale = 0.7f;
  public float pitchMax = 45f;

	//----------------------- Built-in Methods ---------------------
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
    // Every Awake runs before any Start, so pov has already replaced its Transform by the time it
    // is copied here.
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
		
		FindTargets();
		// An exact 0 makes the POV fall back to its own mouse-driven pitch.
		pov.pitchAuto = PitchUpdate();
	}

	
	void FindTargets ()
	{
		targetsInView.Clear();

	}

	float PitchUpdate()
	{
		pitchTarget = 0;
		smoothTimeCurrent = smoothTimeOut;
		
		if(targetsInView.Count > 0)
		{
			Transform target = targetsInView[0].Transform;
			Vector3 direction = target.position - Transform.position;
			Vector3 flatDirection = direction;
			flatDirection.y = 0;
			flatDirection.Normalize();
			// The angle between the flat and the real direction is the target's elevation. For
			// example, a target 1 up and 1 ahead gives 45, which times 0.7 is 31.5.
			pitchTarget = Vector3.Angle(flatDirection, direction) * pitchScale;
			if(direction.y < 0)
				pitchTarget = - pitchTarget;
			
			// Only the upper bound is tested, so negative pitches always pass this check.
			if(pitchTarget <= pitchMax)
			{
				smoothTimeCurrent = smoothTimeIn;
			}
			else
			{
				pitchTarget = 0;
				smoothTimeCurrent = smoothTimeOut;
			}
		}
		
		// pitchRef holds SmoothDamp's velocity from frame to frame, so it has to live in a field.
		pitchCurrent = Mathf.SmoothDamp(pitchCurrent, pitchTarget, ref pitchRef, smoothTimeCurrent);
		
		return pitchCurrent;
	}
}
