/*
 * Asset of tuning values that eFPS_Controller reads for movement, gravity, slopes and accuracy.
 */
using System;
using UnityEngine;

[AddComponentMenu("eFPS/Properties/Controller")]
public class eFPS_ControllerProperties : ScriptableObject
{
	public float wallBounce;
	public float acceleration = 0.5f;
	public float damping = 0.1f;
	public float jumpForce = 0.25f;
	public float airSpeed = 0.7f;
	public float slopeSpeedUp = 1f;
	public float slopeSpeedDown = 1f;
	public float forceDamping = 0.05f;
	public float pushForce = 5f;
	/// <summary>
	/// The controller multiplies this by 0.002 and by gravity.
	/// </summary>
	public float gravityModifier = 0.2f;
	
	/// <summary>
	/// Full movement input lowers movement accuracy by this amount.
	/// </summary>
	public float accuracyScale = 0.5f;
	public float accuracyReturnRate = 1f;
	public eFPS_Monobehaviour.Interpolate accuracyReturnInterpolation = new eFPS_Monobehaviour.Interpolate(eFPS_Monobehaviour.Interpolate.Type.Linear); 
}
