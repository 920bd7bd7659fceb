/*
 * Produces procedural weapon motion by driving five vp_Spring instances on two pivot transforms.
 * Awake needs a controller: it subscribes to the controller's stomp, earthquake and bomb events,
 * takes pivotPrimary's starting local position and rotation as rest offsets, builds the springs,
 * and loads their tuning from the shared properties asset through Refresh. Each physics step first
 * adds forces from character velocity, look input, bob and any running quake, then steps every
 * spring, then adds random shake. Events, Fire and Dryfire push extra forces, and the Snap, Stop
 * and Reset methods cancel or shorten motion.
 */
using UnityEngine;

[AddComponentMenu("eFPS/Ghost")]
public class eFPS_Ghost : eFPS_Monobehaviour {
	private float frameDelta;
    public eFPS_Controller controller;
	public Transform pivotPrimary;
	public Transform pivotSecondary;
	public eFPS_GhostProperties properties;
	public int index = 0;
	private Vector3 _positionOffset = new Vector3(0.15f, -0.15f, -0.15f);
	private Vector3 _rotationOffset = Vector3.zero;
	private Vector3 _shake = Vector3.zero;

	private vp_Spring _positionSpring;
	private vp_Spring _positionSpring2;
	private vp_Spring _positionPivotSpring;
	private vp_Spring _rotationSpring;
	private vp_Spring _rotationSpring2;
	/// <summary>
	/// Speed from the previous DoWeaponBob call, so the bob can decay instead of stopping when
	/// input drops to zero.
	/// </summary>
	private float _lastBobSpeed;
	/// <summary>
	/// Non-null only while a quake runs; its duration is measured from earthQuakeStartTime.
	/// </summary>
	private eFPS_Monobehaviour.EarthQuake earthQuake;
	private float earthQuakeStartTime;

	private void Awake()
	{
		if(controller == null) controller = GetComponent<eFPS_Controller>();
		if(controller == null)
		{
			// Returning here leaves every spring unbuilt; FixedUpdate's own controller check then
			// keeps them from being stepped.
			Debug.Log("eFPS_Weapon: No eFPS_Controller assigned or found", this);
			return;
		}

		Stomp_Subscribe();
		EarthQuake_Subscribe();
		Bomb_Subscribe();

		// reset
		pivotSecondary.eulerAngles = Vector3.zero;

		// positional
		_positionOffset = pivotPrimary.localPosition;
		_positionSpring = new vp_Spring(pivotPrimary, vp_Spring.TransformType.Position);
		// Temporary rest value; Refresh below replaces it with _positionOffset minus
		// PositionPivot.
		_positionSpring.RestState = _positionOffset;
		_positionPivotSpring = new vp_Spring(pivotSecondary, vp_Spring.TransformType.Position);
		_positionPivotSpring.RestState = properties.PositionPivot;
		// pivotSecondary carries two position springs, an absolute one and an additive one, and
		// pivotPrimary carries two rotation springs in the same way.
		_positionSpring2 = new vp_Spring(pivotSecondary, vp_Spring.TransformType.PositionAdditive);
		_positionSpring2.MinVelocity = 0.00001f;

		// rotational
		_rotationOffset = pivotPrimary.localEulerAngles;
		_rotationSpring = new vp_Spring(pivotPrimary, vp_Spring.TransformType.Rotation);
		_rotationSpring.RestState = _rotationOffset;
		_rotationSpring2 = new vp_Spring(pivotPrimary, vp_Spring.TransformType.RotationAdditive);
		_rotationSpring2.MinVelocity = 0.00001f;

		// Must come after the springs are built, because Refresh skips any spring that is still
		// null.
		Refresh();
	}

	void Start () {
	}

	private void FixedUpdate () {
        // While paused, no forces are added, no spring is stepped and frameDelta keeps its old
        // value.
        if (Time.timeScale == 0.0f)
        {
            return;
        }

		frameDelta = eFPS_Monobehaviour.Delta;

		if(controller == null)
		{
			return;
		}

		// Forces are gathered before the springs step, so they take effect in this same step.
		UpdateForces();

		// run springs
		_positionSpring.FixedUpdate();
		_positionPivotSpring.FixedUpdate();
		_positionSpring2.FixedUpdate();
		_rotationSpring.FixedUpdate();
		_rotationSpring2.FixedUpdate();

		// Shake is added after stepping, so it acts on the next step.
		UpdateShakes();
	}

	protected void UpdateForces()
	{
		// apply controller velocity
		DoWeaponSwaying(controller.characterController.velocity);
		if(controller.characterController.isGrounded)
		{
			// Squared speed is passed, so bob grows with the square of velocity: 5 units/s gives
			// 25 before scaling and capping.
			DoWeaponBob(controller.characterController.velocity.sqrMagnitude);
		}
		else
		{
			// Airborne input of zero makes DoWeaponBob decay the previous speed rather than cut
			// the bob off.
			DoWeaponBob(0.0f);
		}

		UpdateEarthQuake();
	}

	/// <summary>
	/// These overloads push the main springs; AddForce2 pushes the additive springs used for
	/// recoil.
	/// </summary>
	public void AddForce(Vector3 positional, Vector3 angular)
	{
		_positionSpring.AddForce(positional);
		_rotationSpring.AddForce(angular);
	}

	public void AddForce(float xPos, float yPos, float zPos, float xRot, float yRot, float zRot)
	{
		AddForce(new Vector3(xPos, yPos, zPos), new Vector3(xRot, yRot, zRot));
	}

	public void AddForce2(Vector3 positional, Vector3 angular)
	{
		_positionSpring2.AddForce(positional);
		_rotationSpring2.AddForce(angular);
	}

	public void AddForce2(float xPos, float yPos, float zPos, float xRot, float yRot, float zRot)
	{
		AddForce2(new Vector3(xPos, yPos, zPos), new Vector3(xRot, yRot, zRot));
	}

	public void ApplyFallImpact(float impact)
	{
		// A positive impact pushes down: impact 2 with PositionKneeling 0.1 gives a y force of
		// -0.2.
		_positionSpring.AddForce(new Vector3(0.0f, impact * -properties.PositionKneeling, 0.0f));
	}

	public void AddForce(Vector3 force)
	{
		_positionSpring.AddForce(force);
	}

	public void AddForce(float x, float y, float z)
	{
		AddForce(new Vector3(x, y, z));
	}

	protected void UpdateShakes()
	{
		// shake
		if(properties.ShakeSpeed != 0.0f)
		{
			_shake = Vector3.Scale(vp_SmoothRandom.GetVector3Centered(properties.ShakeSpeed), properties.ShakeAmplitude);
			// Scaling by 60 times the smoothed frame time makes the factor about 1 at 60 fps.
			_shake *= 60 * Time.smoothDeltaTime;
			_rotationSpring.AddForce(_shake);
		}
	}

	protected void DoWeaponBob(float speed)
	{
		// If either vector is all zero, bob is off.
		if(properties.BobAmplitude == Vector4.zero || properties.BobRate == Vector4.zero)
		{
			return;
		}

		speed = Mathf.Min(speed * properties.BobInputVelocityScale, properties.BobMaxInputVelocity);
		if(speed == 0.0f)
		{
			// Each call with zero input keeps 93% of the last speed, and the result is stored, so
			// the decay compounds: after 10 calls about 48% is left.
			speed = _lastBobSpeed * 0.93f;
		}

		// Each axis is speed × amplitude × 0.0001 × cos(time × rate × 10). For speed 25 and
		// amplitude.x 0.5, tiltX is 0.00125, swinging at 4.5 rad/s for rate 0.45.
		float tiltY = speed * (properties.BobAmplitude.y * -0.0001f);
		float tiltYval = Mathf.Cos(Time.time * (properties.BobRate.y * 10.0f)) * tiltY;
		float tiltX = speed * (properties.BobAmplitude.x * 0.0001f);
		float tiltXval = Mathf.Cos(Time.time * (properties.BobRate.x * 10.0f)) * tiltX;
		float tiltZ = speed * (properties.BobAmplitude.z * 0.0001f);
		float tiltZval = Mathf.Cos(Time.time * (properties.BobRate.z * 10.0f)) * tiltZ;
		float offsetZ = speed * (properties.BobAmplitude.w * 0.0001f);
		float offsetZval = Mathf.Cos(Time.time * (properties.BobRate.w * 10.0f)) * offsetZ;

		// The y-amplitude term goes into the x rotation and the x-amplitude term into y; the w
		// term moves position along z only.
		_rotationSpring.AddForce(new Vector3(tiltYval, tiltXval, tiltZval));
		_positionSpring.AddForce(new Vector3(0, 0, offsetZval));

		_lastBobSpeed = speed;
	}

	protected void DoWeaponSwaying(Vector3 velocity)
	{
		// velocity depends on how fast the player is moving on screen
		velocity *= properties.PositionInputVelocityScale;
		velocity = Vector3.Min(velocity, Vector3.one * properties.PositionMaxInputVelocity);
		// Each component is clamped to ±PositionMaxInputVelocity, which is 25 by default.
		velocity = Vector3.Max(velocity, Vector3.one * -properties.PositionMaxInputVelocity);

		// Velocity is turned into pivotSecondary's local space and divided by 60 before being used
		// for slide and strafe forces.
		Vector3 localVelocity = pivotSecondary.InverseTransformDirection(velocity / 60f);
		Vector2 lookVector = FPSControl.Current.lookVector;
		lookVector *= properties.RotationInputVelocityScale;
		// The Vector2 is widened to Vector3 for the clamp and narrowed back, so only x and y are
		// kept.
		lookVector = Vector3.Min(lookVector, Vector3.one * properties.RotationMaxInputVelocity);
		lookVector = Vector3.Max(lookVector, Vector3.one * -properties.RotationMaxInputVelocity);

		// Pitch and yaw forces are divided by frameDelta, but the roll term is not.
		_rotationSpring.AddForce(new Vector3(lookVector.y * (properties.RotationLookSway.y * 0.025f) / frameDelta,
			lookVector.x * (properties.RotationLookSway.x * -0.025f) / frameDelta,
			lookVector.x * (properties.RotationLookSway.z * -0.025f)));

		// Vertical velocity scales the fall sway: falling at -10 gives a factor of -0.05, so the
		// defaults yield (-0.05, 0.025, 0.15). On the ground it is further multiplied by
		// RotationSlopeSway.
		Vector3 rotationFallSway = properties.RotationFallSway * (velocity.y * 0.005f);
		if(controller.characterController.isGrounded)
		{
			rotationFallSway *= properties.RotationSlopeSway;
		}
		// Only non-negative roll is applied, so rising at +10 (roll -0.15) adds no roll.
		_rotationSpring.AddForce(new Vector3(rotationFallSway.x, rotationFallSway.y, Mathf.Max(0f, rotationFallSway.z)));

		// Retraction is always toward -z, whether rising or falling: -10 × 1 × 0.000025 =
		// -0.00025.
		_positionSpring.AddForce(new Vector3(0, 0, -Mathf.Abs(velocity.y * (properties.PositionFallRetract * 0.000025f))));
		// The y term is -Abs, so strafing either way lowers the weapon.
		_positionSpring.AddForce(new Vector3(localVelocity.x * (properties.PositionWalkSlide.x * 0.0016f), -Mathf.Abs(localVelocity.x * (properties.PositionWalkSlide.y * 0.0016f)), -localVelocity.z * (properties.PositionWalkSlide.z * 0.0016f)));
		_rotationSpring.AddForce(new Vector3(-Mathf.Abs(localVelocity.x * (properties.RotationStrafeSway.x * 0.16f)),
			-(localVelocity.x * (properties.RotationStrafeSway.y * 0.16f)),
			 localVelocity.x * (properties.RotationStrafeSway.z * 0.16f)));
	}

	public void ResetSprings(float positionReset, float rotationReset, float positionPauseTime = 0.0f, float rotationPauseTime = 0.0f)
	{
		// The third argument is a blend toward rest: 0 keeps the state, 0.5 moves it halfway, 1
		// snaps it to rest.
		_positionSpring.State = Vector3.Lerp(_positionSpring.State, _positionSpring.RestState, positionReset);
		_rotationSpring.State = Vector3.Lerp(_rotationSpring.State, _rotationSpring.RestState, rotationReset);

		// A zero pause time skips the velocity fade-in.
		if(positionPauseTime != 0.0f)
		{
			_positionSpring.ForceVelocityFadeIn(positionPauseTime);
		}
		if(rotationPauseTime != 0.0f)
		{
			_rotationSpring.ForceVelocityFadeIn(rotationPauseTime);
		}
	}

	public void Refresh()
	{
		// refresh classes
		if(!Application.isPlaying)
		{
			// In edit mode nothing is changed.
			return;
		}

		// positional
		if(_positionSpring != null)
		{
			_positionSpring.Stiffness = new Vector3(properties.PositionSpringStiffness, properties.PositionSpringStiffness, properties.PositionSpringStiffness);
			// Damping is stored as one minus the configured value, so 0.25 becomes 0.75.
			_positionSpring.Damping = Vector3.one - new Vector3(properties.PositionSpringDamping, properties.PositionSpringDamping, properties.PositionSpringDamping);
			_positionSpring.RestState = (_positionOffset) - properties.PositionPivot;
		}
		if(_positionPivotSpring != null)
		{
			_positionPivotSpring.Stiffness = new Vector3(properties.PositionPivotSpringStiffness, properties.PositionPivotSpringStiffness, properties.PositionPivotSpringStiffness);
			_positionPivotSpring.Damping = Vector3.one - new Vector3(properties.PositionPivotSpringDamping, properties.PositionPivotSpringDamping, properties.PositionPivotSpringDamping);
			_positionPivotSpring.RestState = properties.PositionPivot;
		}

		// positional additive
		if(_positionSpring2 != null)
		{
			_positionSpring2.Stiffness = new Vector3(properties.PositionSpring2Stiffness, properties.PositionSpring2Stiffness, properties.PositionSpring2Stiffness);
			_positionSpring2.Damping = Vector3.one - new Vector3(properties.PositionSpring2Damping, properties.PositionSpring2Damping, properties.PositionSpring2Damping);
			// Additive springs rest at zero, so they carry only short offsets such as recoil.
			_positionSpring2.RestState = Vector3.zero;
		}

		// rotational
		if(_rotationSpring != null)
		{
			_rotationSpring.Stiffness = new Vector3(properties.RotationSpringStiffness, properties.RotationSpringStiffness, properties.RotationSpringStiffness);
			_rotationSpring.Damping = Vector3.one - new Vector3(properties.RotationSpringDamping, properties.RotationSpringDamping, properties.RotationSpringDamping);
			_rotationSpring.RestState = _rotationOffset;
		}
		if(_rotationSpring2 != null)
		{
			_rotationSpring2.Stiffness = new Vector3(properties.RotationSpring2Stiffness, properties.RotationSpring2Stiffness, properties.RotationSpring2Stiffness);
			_rotationSpring2.Damping = Vector3.one - new Vector3(properties.RotationSpring2Damping, properties.RotationSpring2Damping, properties.RotationSpring2Damping);
			_rotationSpring2.RestState = Vector3.zero;
		}
	}

	/// <summary>
	/// Sets rest, state and transforms together, so a pivot change takes effect at once instead of
	/// springing there; velocities are left as they are.
	/// </summary>
	public void SnapPivot()
	{
		if(_positionSpring != null)
		{
			_positionSpring.RestState = (_positionOffset) - properties.PositionPivot;
			_positionSpring.State = (_positionOffset) - properties.PositionPivot;
		}
		pivotPrimary.localPosition = (_positionOffset) - properties.PositionPivot;

		if(_positionPivotSpring != null)
		{
			_positionPivotSpring.RestState = properties.PositionPivot;
			_positionPivotSpring.State = properties.PositionPivot;
		}
		pivotSecondary.localPosition = properties.PositionPivot;
	}

	/// <summary>
	/// Like SnapPivot, but it also resets the additive and rotation springs to rest and stops every
	/// spring.
	/// </summary>
	public void SnapSprings()
	{
		if(_positionSpring != null)
		{
			_positionSpring.RestState = (_positionOffset) - properties.PositionPivot;
			_positionSpring.State = (_positionOffset) - properties.PositionPivot;
			_positionSpring.Stop();
		}
		pivotPrimary.localPosition = (_positionOffset) - properties.PositionPivot;

		if(_positionPivotSpring != null)
		{
			_positionPivotSpring.RestState = properties.PositionPivot;
			_positionPivotSpring.State = properties.PositionPivot;
			_positionPivotSpring.Stop();
		}
		pivotSecondary.localPosition = properties.PositionPivot;

		if(_positionSpring2 != null)
		{
			_positionSpring2.RestState = Vector3.zero;
			_positionSpring2.State = Vector3.zero;
			_positionSpring2.Stop();
		}

		if(_rotationSpring != null)
		{
			_rotationSpring.RestState = _rotationOffset;
			_rotationSpring.State = _rotationOffset;
			_rotationSpring.Stop();
		}

		if(_rotationSpring2 != null)
		{
			_rotationSpring2.RestState = Vector3.zero;
			_rotationSpring2.State = Vector3.zero;
			_rotationSpring2.Stop();
		}
	}

	/// <summary>
	/// Halts spring motion while leaving each current state in place.
	/// </summary>
	public void StopSprings()
	{
		if(_positionSpring != null)
		{
			_positionSpring.Stop();
		}
		if(_positionPivotSpring != null)
		{
			_positionPivotSpring.Stop();
		}
		if(_positionSpring2 != null)
		{
			_positionSpring2.Stop();
		}
		if(_rotationSpring != null)
		{
			_rotationSpring.Stop();
		}
		if(_rotationSpring2 != null)
		{
			_rotationSpring2.Stop();
		}
	}

	protected void UpdateEarthQuake()
	{
		if(earthQuake == null)
		{
			return;
		}

		float elapsedTime = Time.time - earthQuakeStartTime;
		float remainingTime = earthQuake.duration - elapsedTime;
		if(remainingTime <= 0.0f)
		{
			// Once the duration has passed, the quake is cleared.
			earthQuake = null;
			return;
		}

		// While airborne, no quake force is added, but the timer keeps running.
		if(!controller.characterController.isGrounded)
		{
			return;
		}

		// Only magnitude.x is used, for both x and z. The Min(remaining, 1) factor fades the force
		// over the last second: 0.5 s left gives half.
		Vector3 randomOffset = Vector3.Scale(vp_SmoothRandom.GetVector3Centered(1f), new Vector3(earthQuake.magnitude.x, 0f, earthQuake.magnitude.x)) * Mathf.Min(remainingTime, 1f);

		float kickDownHeight = 0.0f;
		// About 30% of grounded steps get a kick. It is made negative when the position spring's y
		// is at or above rest, and it is applied to rotation x.
		if(Random.value < 0.3f)
		{
			kickDownHeight = Random.Range(0.0f, earthQuake.magnitude.y * 0.35f) * Mathf.Min(remainingTime, 1f);
			if(_positionSpring.State.y >= _positionSpring.RestState.y)
			{
				kickDownHeight = -kickDownHeight;
			}
		}

		AddForce(new Vector3(0.0f, 0.0f, -randomOffset.z * 0.015f) * earthQuake.weaponShakeFactor,
				 new Vector3(kickDownHeight * 2.0f, -randomOffset.x, randomOffset.x * 2.0f) * earthQuake.weaponShakeFactor);
	}

	private void EarthQuake_Subscribe()
	{
		controller.event_EarthQuakeStart.Subscribe(DoEarthQuake);
		controller.event_EarthQuakeStop.Subscribe(StopEarthQuake);
	}

	public void DoEarthQuake(EarthQuake earthQuake)
	{
		// A disabled component ignores the event, though its subscription from Awake remains.
		if(!enabled) return;
		this.earthQuake = earthQuake;
		earthQuakeStartTime = Time.time;
	}

	public void StopEarthQuake()
	{
		earthQuake = null;
	}

	private void Bomb_Subscribe()
	{
		controller.event_Bomb.Subscribe(DoBomb);
	}

	public void DoBomb(Bomb bomb)
	{
		if(!enabled) return;
		AddForce(bomb.weaponPositionForce, bomb.weaponRotationForce);
		// Also starts the bomb's quake, replacing any running quake and restarting its timer.
		DoEarthQuake(bomb.quake);
	}
	
	private void Stomp_Subscribe()
	{
		// The cast selects the float-delegate form of Subscribe.
		controller.event_Stomp.Subscribe((Subscription.FloatDelegate)DoStomp);
	}

	public void DoStomp(float force)
	{
		if(!enabled) return;

		// Force 1 gives a rotational force of -0.25 on x.
		AddForce(Vector3.zero, new Vector3(-0.25f, 0, 0) * force);
	}
	
	// example public method to play a fire 'animation' on the ghost
	public void Fire()
	{
		// The main springs are pulled toward rest first, then recoil goes into the additive
		// springs.
		ResetSprings(properties.MotionPositionReset, properties.MotionRotationReset, properties.MotionPositionPause, properties.MotionRotationPause);
		AddForce2(properties.MotionPositionRecoil, properties.MotionRotationRecoil);
	}

	// example public method to play a dryfire 'animation' on the ghost
	public void Dryfire()
	{
		// With the default -0.1, the recoil is reversed and scaled, so a rotation recoil of (-10,
		// 0, 0) becomes (1, 0, 0).
		AddForce2(properties.MotionPositionRecoil * properties.MotionDryFireRecoil, properties.MotionRotationRecoil * properties.MotionDryFireRecoil);
	}
}
