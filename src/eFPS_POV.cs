using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Camera component that turns buffered look input into yaw and pitch and layers three springs on
/// top: a base position spring, an additive position spring for stomps and bombs, and an additive
/// rotation spring whose z is used as roll.
/// </summary>
[AddComponentMenu("eFPS/POV")]
public class eFPS_POV : eFPS_Monobehaviour
{
	private Vector2 _mouseMove = Vector2.zero; //Current mouse delta
	private float frameDelta;

	private List<Vector2> _mouseSmoothBuffer = new List<Vector2>(); //Weighted mouse deltas buffer

	private Vector3 _positionOffset = new Vector3(0, 1.75f, 0.1f); //Absolute offset
	private Vector2 _initialRotation = Vector2.zero; //The rotation we start with

	//------------------------------ Components ---------------------------------
	public eFPS_Controller controller;
	public Transform povTransform;
	//---------------------------------------------------------------------------

	//--------------------------- Properties ------------------------------------
	public eFPS_POVProperties properties;

	//------------------------------ Springs ----------------------------------
	// Springs provide the smooth interpolation feel for this controller.  We
	// can adjust the vertical position and angle of the character according
	// to virious scenarious
	private vp_Spring _positionSpring;
	private vp_Spring _positionSpring2;
	private float _pitch;
	[System.NonSerialized]
	public float pitchAuto;
	private float _yaw;
	private vp_Spring _rotationSpring;

	public Vector3 PositionSpring
	{
		get { return this._positionSpring.State; }
	}

	public Vector2 Angle
	{
		// A nonzero pitchAuto overrides the mouse pitch, so exactly 0 means auto aim is off.
		get { return new Vector2(this._yaw, this.pitchAuto == 0f ? this._pitch : this.pitchAuto); }
		set
		{
			// Pitch above 90 is folded into the negative range, so 350 becomes -10, which is then
			// negated into _pitch.
			if (value.y > 90f)
				value.y -= 360f;
			_initialRotation = Vector3.zero;
			this._yaw = value.x;
			this._pitch = -value.y;
		}
	}

	private void Awake ()
	{
		if (controller == null)
			controller = GetComponent<eFPS_Controller>();
		if (controller == null){
			Debug.Log("eFPS_POV: No eFPS_Controller assigned or found", this);
			return;
		}

		Stomp_Subscribe();
		EarthQuake_Subscribe();
		Bomb_Subscribe();

		Transform = povTransform;
		// The local position read here is overwritten on the next line, so the rest offset is
		// always zero.
		_positionOffset = Transform.localPosition;
		_positionOffset = Vector3.zero;
		_initialRotation = new Vector2(
			Transform.eulerAngles.y,
			Transform.eulerAngles.x
			);

		_positionSpring = new vp_Spring(Transform, vp_Spring.TransformType.Position);
		_positionSpring.MinVelocity = 0.00001f;
		_positionSpring.RestState = _positionOffset;

		_positionSpring2 = new vp_Spring(Transform, vp_Spring.TransformType.PositionAdditive);
		_positionSpring2.MinVelocity = 0.00001f;

		_rotationSpring = new vp_Spring(Transform, vp_Spring.TransformType.RotationAdditive);
		_rotationSpring.MinVelocity = 0.00001f;

		controller.turningAccuracy.returnRate = properties.accuracyReturnRate;
		controller.turningAccuracy.interpolation = properties.accuracyReturnInterpolation;
	}

	private void Start ()
	{
		Refresh();
		SnapSprings();
	}

	private void Update ()
	{
		// Cached here because the smoothing and acceleration in UpdateMouseLook divide by it.
		frameDelta = Delta;
		if (controller == null)
			return;
		if (controller.control == null)
			return;

		// The cursor is locked whenever the active control state does not ask for it, and this
		// runs even while time is paused.
		Screen.lockCursor = !controller.control.player.control.cursorEnabled;
		if (Time.timeScale == 0)
			return;

		UpdateMouseLook();
	}

	private void LateUpdate ()
	{
		Quaternion yawRotation = Quaternion.AngleAxis(_yaw + _initialRotation.x, Vector3.up);
		// The body only yaws, since a zero-angle pitch leaves it level; pitch is applied to the
		// camera transform alone.
		Quaternion pitchRotation = Quaternion.AngleAxis(0, Vector3.left);
		controller.Transform.rotation = yawRotation * pitchRotation;

		pitchRotation = Quaternion.AngleAxis((pitchAuto == 0f ? _pitch : pitchAuto) - _initialRotation.y, Vector3.left);
		Transform.rotation = yawRotation * pitchRotation;
		// Roll is added after the absolute rotation is set, so only the z component of the
		// rotation spring shows up in the camera.
		Transform.localEulerAngles += new Vector3(0, 0, _rotationSpring.State.z);
	}

	private void FixedUpdate ()
	{
		// Forces go in before the springs step, so they take effect in the same physics tick;
		// shakes come after, and their roll force is stepped on the next tick.
		UpdateForces();

		_positionSpring.FixedUpdate();
		_positionSpring2.FixedUpdate();
		_rotationSpring.FixedUpdate();

		UpdateShakes();
	}

	protected void UpdateForces()
	{
		DetectFallingImpact();
		DoSwaying(controller.characterController.velocity);
		if (controller.characterController.isGrounded)
		{
			DoBob(controller.characterController.velocity.sqrMagnitude);
		}
		else
		{
			DoBob(0f);
		}
		UpdateEarthQuake();
	}

	// Get the fall impact from the state inertia 
	protected void DetectFallingImpact()
	{
		// We store the highest fall speed that was observed so we 
		// could detect stuff like the highest speed that we fell before
		// we hit the ground
		if (controller.characterController.velocity.y < _highestFallSpeed)
			_highestFallSpeed = controller.characterController.velocity.y;

		if (controller.characterController.isGrounded && !_wasGroundedLastFrame)
		{
			// The fall speed is scaled by frame time against 60 fps, so -10 m/s at 1/60 s gives an
			// impact of 10.
			ApplyFallImpact(Mathf.Abs(_highestFallSpeed * (Time.smoothDeltaTime * 60)));
			_highestFallSpeed = 0;
		}

		_wasGroundedLastFrame = controller.characterController.isGrounded;
	}

	public void ApplyFallImpact(float impact)
	{
		// Get the fall impact magnitudes
		float kneelingPos = impact * properties.PositionKneeling;
		float kneelingRot = impact * properties.RotationKneeling;

		// Each magnitude is pushed through SmoothStep and clamped to 0..1, so very large impacts
		// saturate.
		kneelingPos = Mathf.SmoothStep(0, 1, kneelingPos);
		kneelingPos = Mathf.Clamp01(kneelingPos);

		kneelingRot = Mathf.SmoothStep(0, 1, kneelingRot);
		// Roll is smoothed twice, which shrinks small impacts more than the position kick.
		kneelingRot = Mathf.SmoothStep(0, 1, kneelingRot);
		kneelingRot = Mathf.Clamp01(kneelingRot);

		if (_positionSpring != null)
		{
			_positionSpring.AddForce(new Vector3(0, -kneelingPos, 0));
		}

		// Apply the angular rotations to the springs
		if (_rotationSpring != null)
		{
			// We can randomize the Roll by using negative roll magnitude values
			float roll = (Random.value > 0.5f ? kneelingRot * 2 : -kneelingRot * 2);

			_rotationSpring.AddForce(new Vector3(0, 0, roll));
		}
	}

	// Add a force to this component (the position force is smoothly 
	// interpolated by the spring)
	public void AddForce(Vector3 force)
	{
		_positionSpring.AddForce(force);
	}

	public void AddForce(float x, float y, float z)
	{
		AddForce(new Vector3(x, y, z));
	}

	public void AddForce2(Vector3 force)
	{
		_positionSpring2.AddForce(force);
	}

	public void AddForce2(float x, float y, float z)
	{
		AddForce2(new Vector3(x, y, z));
	}

	public void AddRollForce(float force)
	{
		_rotationSpring.AddForce(new Vector3(0, 0, force));
	}

	public void AddRotationForce(Vector3 force)
	{
		_rotationSpring.AddForce(force);
	}
	public void AddRotationForce(float x, float y, float z)
	{
		AddRotationForce(new Vector3(x, y, z));
	}

	protected void UpdateMouseLook()
	{
		// Get the input vector from the input devices
		_mouseMove = controller.control.player.control.lookVector;

		// The look vector is consumed, so each input delta is applied once even if the input
		// source does not write it every frame.
		controller.control.player.control.lookVector = Vector2.zero;
		// Fast turns lower accuracy; with accuracyScale 0.5 a delta of 1 gives 0.5, and a delta of
		// 2 or more gives 0 or below, since the result is not clamped.
		controller.turningAccuracy.accuracy = 1 - Mathf.Max(Mathf.Abs(_mouseMove.x), Mathf.Abs(_mouseMove.y)) * properties.accuracyScale;

		// Allow for a maximum of 20 old mouse values (Clamped values for sanity)
		properties.MouseSmoothSteps = Mathf.Clamp(properties.MouseSmoothSteps, 1, 20);
		properties.MouseSmoothWeight = Mathf.Clamp01(properties.MouseSmoothWeight);

		// Remove the oldest entries to allow for 20 items at maximum
		while (_mouseSmoothBuffer.Count > properties.MouseSmoothSteps)
			_mouseSmoothBuffer.RemoveAt(0);

		// Add the current entries (until we have 20, then we remove the oldest first)
		_mouseSmoothBuffer.Add(_mouseMove);

		// This vars will hold a weighted average of our values
		float weight = 1;
		Vector2 result = Vector2.zero;
		float weights = 0;

		// Get the weighted average of all the stored mouse values
		for (int i = _mouseSmoothBuffer.Count - 1; i > 0; i--)
		{
			result += _mouseSmoothBuffer[i] * weight;
			weights += 1 * weight;
			// Weights scale with the weight divided by frameDelta (1 at 60 fps), so at 0.5 and 60
			// fps each older sample counts half as much as the one after it.
			weight *= properties.MouseSmoothWeight / frameDelta;
		}

		// Divide the final value by the total count. Notice we never divide by 0
		weights = Mathf.Max(1, weights);
		Vector2 smoothedValues = result / weights;


		// Calculate the mouse acceleration if necessary
		float acceleration = 0f;
		float xab = Mathf.Abs(smoothedValues.x);
		float yab = Mathf.Abs(smoothedValues.y);
		if (properties.MouseAcceleration)
		{
			// This is smoothed delta magnitude per second, and it adds to both sensitivity axes
			// once it passes the threshold.
			acceleration = Mathf.Sqrt(xab * xab + yab * yab) / frameDelta;

			// Compare the current acceleration against the minimum acceleration
			acceleration = (acceleration <= properties.MouseAccelerationThreshold) ? 0 : acceleration;
		}

		// Add to our Yaw and Pitch angles by taking the smoothed values and multiplying them by the sensitivity plus acceleration
		_yaw += smoothedValues.x * (properties.MouseSensitivity.x + acceleration);
		_pitch += smoothedValues.y * (properties.MouseSensitivity.y + acceleration);


		// Clamp the fianl yaw rotation to avoid looping
		_yaw = _yaw < -360 ? _yaw += 360 : _yaw;
		_yaw = _yaw > 360 ? _yaw -= 360 : _yaw;
		_yaw = Mathf.Clamp(_yaw, properties.RotationYawLimit.x, properties.RotationYawLimit.y);

		// Clamp the final pitch rotation to  avoid looping
		_pitch = _pitch < -360 ? _pitch += 360 : _pitch;
		_pitch = _pitch > 360 ? _pitch -= 360 : _pitch;
		_pitch = Mathf.Clamp(_pitch, properties.RotationPitchLimit.x, properties.RotationPitchLimit.y);
	}

	//------------------------------- Shakes -------------------------------------
	// This method calculates the amount of shake by using random value types
	// over time
	private Vector3 _shake = Vector3.zero;
	protected void UpdateShakes()
	{
		// A ShakeSpeed of exactly 0 disables shaking entirely, and any leftover offset stays in
		// yaw and pitch.
		if (properties.ShakeSpeed != 0)
		{
			// We kill the last frame shaking force
			_yaw -= _shake.x;
			_pitch -= _shake.y;

			_shake = Vector3.Scale(
				 vp_SmoothRandom.GetVector3Centered(properties.ShakeSpeed),
				 properties.ShakeAmplitude);

			// And replace the old shake reference with the newly calculated value
			_yaw += _shake.x;
			_pitch += _shake.y;

			// Roll will not be accumulated
			_rotationSpring.AddForce(0, 0, _shake.z);
		}
	}

	//------------------------- Bobs and Swaying ------------------------------
	public delegate void BobStepDelegate();
	public BobStepDelegate BobStepCallback = null; // exterior subscriptions to bob steps go here

	/// <summary>
	/// Called with squared velocity from UpdateForces, so the input grows with the square of the
	/// speed.
	/// </summary>
	protected void DoBob(float speed)
	{
		// Prevent divisions by zero
		if (properties.BobAmplitude == Vector4.zero || properties.BobRate == Vector4.zero)
			return;

		// Limit the maximum speed that we can use for the Bob calculations
		speed = Mathf.Min(speed * properties.BobInputVelocityScale, properties.BobMaxInputVelocity);

		// Round
		speed = Mathf.Round(speed * 1000) / 1000;

		// Compute for the bobbing magnitude along the y axis
		float yMag = speed * (properties.BobAmplitude.y * -0.0001f);
		// Rate is scaled by 10 as a radian frequency on Time.time, so BobRate.y 1 gives a period
		// of about 0.63 s.
		float yBob = (Mathf.Cos(Time.time * (properties.BobRate.y * 10)) * yMag);

		// Compute for the bobbing magnitude along the x axis
		float xMag = speed * (properties.BobAmplitude.x * 0.0001f);
		float xBob = (Mathf.Cos(Time.time * (properties.BobRate.x * 10)) * xMag);

		// Compute for the bobbing magnitude along the z axis
		float zMag = speed * (properties.BobAmplitude.z * 0.0001f);
		float zBob = (Mathf.Cos(Time.time * (properties.BobRate.z * 10)) * zMag);

		// Compute for the bobbing magnitude of the roll
		float rMag = speed * (properties.BobAmplitude.w * 0.0001f);
		float rBob = (Mathf.Cos(Time.time * (properties.BobRate.w * 10)) * rMag);

		// Feed the bobbing forces to the springs
		_positionSpring.AddForce(new Vector3(xBob, yBob, zBob));
		_rotationSpring.AddForce(new Vector3(0, 0, rBob));

		// Detect up/down bob steps and do callbacks
		DetectBobStep(speed, yBob);
	}

	private float _lastUpBob;
	private bool _bobWasElevating;

	// If our bobbing cycle goes up and then down, we can be quite certain that we
	// just took a step. We can then signal this to other game components
	protected void DetectBobStep(float speed, float upBob)
	{
		// Step state is only tracked while someone listens, so it is stale when a listener first
		// subscribes.
		if (BobStepCallback == null)
			return;

		// Do not do any callbacks if we are not moving fast enough to
		// produce footsteps
		if (speed < properties.BobStepThreshold)
			return;

		// A step fires on the transition from falling or flat to rising, which happens once per
		// cosine cycle.
		bool elevating = (_lastUpBob < upBob) ? true : false;
		_lastUpBob = upBob;

		if (elevating && !_bobWasElevating)
		{
			// We just took a step
			BobStepCallback();
		}

		_bobWasElevating = elevating;
	}

	protected void DoSwaying(Vector3 velocity)
	{
		// Convert the velocity from world space to local space
		velocity = Transform.InverseTransformDirection(velocity / 60f);

		// Roll the camera according to the strafing movements
		AddRollForce(velocity.x * properties.RotationStrafeRoll);
	}
	private float _highestFallSpeed;
	private bool _wasGroundedLastFrame;

	//----------------------- Earthquake ------------------------
	private EarthQuake earthQuake = null;
	public void DoEarthQuake(EarthQuake earthQuake)
	{
		// Disabled components ignore new quakes but keep finishing the current one.
		if (enabled == false)
			return;
		this.earthQuake = earthQuake;
		earthQuakeStartTime = Time.time;
	}

	private float earthQuakeStartTime = 0f; // start time of earthquake

	protected void UpdateEarthQuake()
	{
		if (earthQuake == null)
			return;

		float remainingTime = earthQuake.duration - (Time.time - earthQuakeStartTime);
		if (remainingTime <= 0)
		{
			earthQuake = null;
			return;
		}
		if (controller.characterController.isGrounded == false)
			return;

		// magnitude.x drives both x and z jitter, and the Min(remaining, 1) fades the quake out
		// over its final second.
		Vector3 position = Vector3.Scale(vp_SmoothRandom.GetVector3Centered(1.0f), new Vector3(earthQuake.magnitude.x, 0, earthQuake.magnitude.x)) * Mathf.Min(remainingTime, 1);
		float stomp = 0;
		if (Random.value < 0.3f)
		{
			stomp = Random.Range(0, earthQuake.magnitude.y * 0.35f) * Mathf.Min(remainingTime, 1);
			// The stomp always pushes toward the rest height, down when the spring is above rest
			// and up when it is below.
			if (_positionSpring.State.y >= _positionSpring.RestState.y)
				stomp = -stomp;
		}

		_positionSpring.AddForce(position);
		_rotationSpring.AddForce(new Vector3(0, 0, -position.x * 2) * earthQuake.cameraRollFactor);
		_positionSpring.AddForce(new Vector3(0, stomp, 0));
	}
	private void EarthQuake_Subscribe()
	{
		controller.event_EarthQuakeStart.Subscribe(DoEarthQuake);
		controller.event_EarthQuakeStop.Subscribe(StopEarthQuake);
	}

	public void StopEarthQuake()
	{
		earthQuake = null;
	}

	//----------------------- Bomb ------------------------
	private void Bomb_Subscribe()
	{
		controller.event_Bomb.Subscribe(DoBomb);
	}

	/// <summary>
	/// Bomb roll takes a random sign, and the bomb also restarts the earthquake timer, replacing
	/// any running quake.
	/// </summary>
	public void DoBomb(Bomb bomb)
	{
		if (enabled == false)
			return;
		AddForce2(bomb.positionForce);
		float roll = Random.Range(bomb.minRollForce, bomb.maxRollForce);
		if (Random.value > 0.5f)
			roll = -roll;
		AddRollForce(roll);
		DoEarthQuake(bomb.quake);
	}

	//----------------------- Stomp ------------------------
	private void Stomp_Subscribe()
	{
		controller.event_Stomp.Subscribe((Subscription.FloatDelegate)DoStomp);
	}

	public void DoStomp(float force)
	{
		if (enabled == false)
			return;
		AddForce2(new Vector3(0f, -1f, 0f) * force);
	}

	//----------------------------- Methods -------------------------------
	public void Refresh()
	{
		// The springs exist only after Awake at runtime, so edit-time calls do nothing.
		if (!Application.isPlaying)
			return;

		_positionSpring.Stiffness = new Vector3(
		  properties.PositionSpringStiffness,
		  properties.PositionSpringStiffness,
		  properties.PositionSpringStiffness);

		// Damping in properties is stored as loss, so the spring gets 1 - value; 0.25 becomes
		// 0.75.
		_positionSpring.Damping = Vector3.one - new Vector3(
		  properties.PositionSpringDamping,
		  properties.PositionSpringDamping,
		  properties.PositionSpringDamping);

		_positionSpring2.Stiffness = new Vector3(
		  properties.PositionSpring2Stiffness,
		  properties.PositionSpring2Stiffness,
		  properties.PositionSpring2Stiffness);

		_positionSpring2.Damping = Vector3.one - new Vector3(
		  properties.PositionSpring2Damping,
		  properties.PositionSpring2Damping,
		  properties.PositionSpring2Damping);

		_rotationSpring.Stiffness = new Vector3(
		  properties.RotationSpringStiffness,
		  properties.RotationSpringStiffness,
		  properties.RotationSpringStiffness);

		_rotationSpring.Damping = Vector3.one - new Vector3(
		  properties.RotationSpringDamping,
		  properties.RotationSpringDamping,
		  properties.RotationSpringDamping);

		_positionSpring.MinState.y = properties.PositionGroundLimit;
		_positionSpring.RestState = _positionOffset;
		// The additive spring's floor is shifted by the offset so both springs share the same
		// absolute ground limit.
		_positionSpring2.MinState.y = -_positionOffset.y + properties.PositionGroundLimit;
	}

	public void SetAngle(float yaw, float pitch)
	{
		Angle = new Vector2(yaw, pitch);
	}

	//------------------------------ Spring control -------------

	public void SnapSprings ()
	{
		if (_positionSpring != null)
		{
			_positionSpring.RestState = _positionOffset;
			_positionSpring.State = _positionOffset;
			_positionSpring.Stop();
		}
		if (_rotationSpring != null)
		{
			_rotationSpring.RestState = Vector3.zero;
			_rotationSpring.State = Vector3.zero;
			_rotationSpring.Stop();
		}
	}

	public void StopSprings()
	{
		if (_positionSpring != null)
			_positionSpring.Stop();
		if (_positionSpring2 != null)
			_positionSpring2.Stop();
		if (_rotationSpring != null)
			_rotationSpring.Stop();
	}
}
