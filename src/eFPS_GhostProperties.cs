using UnityEngine;

[AddComponentMenu("eFPS/Properties/Weapon")]
public class eFPS_GhostProperties : ScriptableObject {

	/*********************
	 * Position defaults *
	 *********************/
	public float PositionSpringStiffness = 0.01f;
	/// <summary>
	/// Damping is the fraction of velocity lost each step; 0 never settles and 1 stops all motion.
	/// </summary>
	public float PositionSpringDamping = 0.25f;

	// adds up/down recoil based on kneeling force
	public float PositionKneeling = 0.1f;

	// adds a gun down effect to character jumping
	public float PositionFallRetract = 1f;

	/*****************
	 * Position Pivot *
	 ******************/
	// get these as close to your character position as possible
	public float PositionPivotSpringStiffness = 0.01f;
	/// <summary>
	/// Uses the same stiffness and loss-fraction damping rules as the main position spring.
	/// </summary>
	public float PositionPivotSpringDamping = 0.25f;

	/********************
	 * Position Additive *
	 *********************/
	// small springs with high stiffness and dampening,
	// this spring takes care of positional recoil
	public float PositionSpring2Stiffness = 0.95f;
	/// <summary>
	/// The high stiffness brings recoil back to rest quickly.
	/// </summary>
	public float PositionSpring2Damping = 0.25f;

	// walking effect
	public Vector3 PositionWalkSlide = new Vector3(0.5f, 0.75f, 0.5f);

	// position pivot holds pivot point for rotatonal forces
	public Vector3 PositionPivot = Vector3.zero;

	// multiplies velocity - higher makes sway amount increase
	public float PositionInputVelocityScale = 1f;

	// maximum input velocity
	public float PositionMaxInputVelocity = 25f;

	/*****************
	 * Rotation Main *
	 *****************/
	public float RotationSpringStiffness = 0.01f;
	public float RotationSpringDamping = 0.25f;

	/********************
	 * Rotation Additive *
	 *********************/
	// small springs with high stiffness and dampening,
	// this spring takes care of rotational recoil
	public float RotationSpring2Stiffness = 0.95f;
	/// <summary>
	/// Stiffness near 1 makes recoil snap back fast; the additive rest state is always zero.
	/// </summary>
	public float RotationSpring2Damping = 0.25f;

	// rotation depends on mouse movement
	public Vector3 RotationLookSway = new Vector3(0.7f, 1.0f, 0f);
	
	// rotation depends on 'strafing velocity'
	public Vector3 RotationStrafeSway = new Vector3(0.3f, 1.0f, 1.5f);
	
	// rotation depends on up-down velocity
	public Vector3 RotationFallSway = new Vector3(1f, -0.5f, -3f);

	// multiply rotation fall sway by this value when grounded
	public float RotationSlopeSway = 0.5f;

	// multiplies velocity of user input into ghost sway
	public float RotationInputVelocityScale = 1f;

	// maximum input velocity
	public float RotationMaxInputVelocity = 15f;

	/**********
	 * Shakes *
	 **********/
	// shake info
	public float ShakeSpeed = 0.05f;
	/// <summary>
	/// Each axis is a rotational shake in degrees-scaled force; zero ShakeSpeed turns shake off
	/// whatever the amplitude.
	/// </summary>
	public Vector3 ShakeAmplitude = new Vector3(0.25f, 0f, 2f);

	/********
	 * Bob *
	 ********/
	// controls the intensity and frequency of the bob motion (x, y, z components 
	// use rotation, w component uses position)
	public Vector4 BobRate = new Vector4(0.45f, 0.9f, 0f, 0f);
	/// <summary>
	/// If either the whole rate or the whole amplitude vector is zero, bob is skipped entirely.
	/// </summary>
	public Vector4 BobAmplitude = new Vector4(0.5f, 0.35f, 0f, 0f);

	// multiplies velocity of character movement into ghost bob
	public float BobInputVelocityScale = 1f;

	// maximum input velocity for ghost bob
	public float BobMaxInputVelocity = 1000f;

	/*************
	 * Recoil *
	 *************/
	// adds positional recoil
	public Vector3 MotionPositionRecoil = new Vector3(0f, 0f, -0.035f);
	
	// adds rotational recoil
	public Vector3 MotionRotationRecoil = new Vector3(-10f, 0f, 0f);

	// determines how quickly the ghost resets his position state to normal
	public float MotionPositionReset = 0.5f;
	/// <summary>
	/// These are lerp fractions from 0 to 1 applied to the current state on each fire.
	/// </summary>
	public float MotionRotationReset = 0.5f;
	
	// determines how long the spring velocities will be 'frozen' before resuming spring simulation
	public float MotionPositionPause = 1f;
	/// <summary>
	/// Any nonzero value freezes velocity; zero leaves it untouched.
	/// </summary>
	public float MotionRotationPause = 1f;
	
	// determines force multiplier to dryfire
	public float MotionDryFireRecoil = -0.1f;
}
