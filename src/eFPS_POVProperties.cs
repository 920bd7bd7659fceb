using UnityEngine;

/// <summary>
/// The menu attribute has no effect on a ScriptableObject; create these as assets.
/// </summary>
[AddComponentMenu("eFPS/Properties/POV")]
public class eFPS_POVProperties : ScriptableObject
{
	// If enabled, the mouse acceleration will be added to the sensitivity of the look rotation
	// If Mouse.deltaX or Mouse.deltaY gets higher than a given threshould, the mouse acceleration takes place
	public bool MouseAcceleration;

	// Sets the exact speed in second at which the pitch/yaw angle should change.
	// Using a bigger value, the camera will shake more sharply and faster.
	public float ShakeSpeed;

	// Sets the mouse sensitivity. This values will depend on the game need and
	// specific character or State.
	public Vector2 MouseSensitivity = new Vector2(5.0f, 5.0f);

	// Sets the size of the mouse movement array which we use to smooth
	// out player motion. Bigger values smooth better, but also increase input lag
	// If no value is set, we use 10
	public int MouseSmoothSteps = 10;

	// Sets the weight of each mouse motion steps. Smaller weights provide smoother
	// motion at the expense of sensitivity. If no value is set, we use 0.5f
	public float MouseSmoothWeight = 0.5f;

	// The minimum mouse acceleration below which no acceleration is applied.
	public float MouseAccelerationThreshold = 0.4f;

	// Limits the height where the head can move
	public float PositionGroundLimit = -1.5f;

	//--------------------------- Springs ----------------------------
	// Sets the vertical spring constant.  Higher values make the
	// custom vertical motion more sharp and swifter
	public float PositionSpringStiffness = 0.01f;

	// Sets the vertical spring damping, which limits the vertical
	// motion.  Higher values limit the motion more.
	public float PositionSpringDamping = 0.25f;

	// Sets the vertical spring constant.  Higher values make the
	// custom vertical motion more sharp and swifter
	public float PositionSpring2Stiffness = 0.95f;

	// Sets the vertical spring damping, which limits the vertical
	// motion.  Higher values limit the motion more.
	public float PositionSpring2Damping = 0.25f;

	// Sets the kneeling magnitude, calculated during impacts
	public float PositionKneeling = 0.025f;

	// Limits the camera rotation so that you cannot look up and down more than this value.
	public Vector2 RotationPitchLimit = new Vector2(-90.0f, 90.0f);

	// Limits the camera rotation so that you cannot turn left and right more than this value.
	public Vector2 RotationYawLimit = new Vector2(-360.0f, 360.0f);

	// Sets the angular spring constant.  Higher values make the
	// camera swipe motion more sharp and swifter
	public float RotationSpringStiffness = 0.01f;

	// Sets the angular spring damping, which limits the camera
	// swipe motion.  Higher values limit the motion more.
	public float RotationSpringDamping = 0.25f;

	// Sets the kneeling angular magnitude, calculated during impacts
	public float RotationKneeling = 0.025f;

	// Sets the strafing angular roll used for swiping the camera right and left
	public float RotationStrafeRoll = 0.01f;

	// Sets the camera shake magnitude.  Higher values make the shake
	// force rotate the camera to the limit of their values.
	public Vector3 ShakeAmplitude = new Vector3(10.0f, 10.0f, 0.0f);

	// Sets the head bobbing speed/rate.  Higher values make the camera bob
	// more frequent and shake more (if you specify higher amplitudes)
	// X, Y and Z are position axes, W is roll
	public Vector4 BobRate = new Vector4(0f, 0f, 0f, 0f);

	// Sets the magnitude of the bobbing
	// X, Y and Z are position axes, W is roll
	public Vector4 BobAmplitude = new Vector4(0f, 0f, 0f, 0f);

	// Scales the input velocities when calculating the Head Bob
	public float BobInputVelocityScale = 1.0f;

	// The maximum velocity that we can play for Head Bobbing calculations
	public float BobMaxInputVelocity = 1000.0f;


	// The Bob Step Threshold is used for Footstep callbacks
	public float BobStepThreshold = 10f;

	/// <summary>
	/// Loss of turning accuracy per unit of look delta.
	/// </summary>
	public float accuracyScale = 0.5f;
	public float accuracyReturnRate = 1.0f;
	public eFPS_Monobehaviour.Interpolate accuracyReturnInterpolation =
		new eFPS_Monobehaviour.Interpolate(eFPS_Monobehaviour.Interpolate.Type.Linear);  
  
}
