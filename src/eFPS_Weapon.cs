/*
 * Drives a weapon viewmodel through its life. When wielded or put away, it animates the weapon
 * transform between a lowered pose and its rest pose. While a reload timer runs, it tilts the
 * weapon through a reload pose. It also spawns projectiles from the current ammo clip. Update runs
 * only while the component is enabled, which Wield turns on and the end of UnWield turns off, and
 * a running wield or unwield animation takes priority over a reload. Wield, UnWield and Reload
 * share the same start and end pose fields, so only one animation drives the transform at a time.
 */
using UnityEngine;
using Lornedor;

using D2;
using D2.Inventory.Itemized;


[AddComponentMenu("eFPS/Weapon")]
public class eFPS_Weapon : eFPS_Monobehaviour
{
	public Transform weaponTransform;
	public eFPS_Ghost ghost;
	public eFPS_MuzzleFlash muzzleFlash;
	public eFPS_AudioSource audioSource;
	public eFPS_Targeting targeting;

	public int index;


	public Transform projectileOrigin;

	public eFPS_WeaponProperties properties;

	public Projectile projectile;

	/// <summary>
	/// Shaping curve for whichever wield or unwield animation is running; it is set when that
	/// animation begins.
	/// </summary>
	Interpolate wieldingInterpolation;

	public float accuracyFireDegrading = 1.0f;
	public float accuracyReturnRate = 1.0f;
	public Interpolate accuracyReturnInterpolation = new Interpolate(Interpolate.Type.Linear);


	/// <summary>
	/// Rest pose captured in Awake; wield animations end here, and reloads start and finish here.
	/// </summary>
	Vector3 _positionStartLocal = Vector3.zero;
	Quaternion _rotationStartLocal = Quaternion.identity;

	public float wieldTime = 0.15f;
	public float unWieldTime = 0.15f;
	public Interpolate wieldInterpolation = new Interpolate(Interpolate.Type.EaseInOutSine);
	public Interpolate unWieldInterpolation = new Interpolate(Interpolate.Type.EaseInOutSine);

	public Vector3 wieldingPositionLocal = new Vector3(0.0f, -1.0f, 0.0f);
	public Quaternion wieldingRotationLocal = Quaternion.Euler(new Vector3(40.0f, 0.0f, 0.0f));
	public AudioProperty audioWield = new AudioProperty();
	public AudioProperty audioUnwield = new AudioProperty();

	Timer wieldingTimer = new Timer();
	Timer unwieldingTimer = new Timer();

	/// <summary>
	/// Endpoints of the current wield, unwield or reload animation, written by the method that
	/// starts it.
	/// </summary>
	Vector3 positionStart = Vector3.zero;
	Vector3 positionEnd = Vector3.zero;

	Quaternion rotationStart = Quaternion.identity;
	Quaternion rotationEnd = Quaternion.identity;

	public Vector3 reloadingPositionLocal = new Vector3(0.0f, -0.20f, 0.0f);
	public Quaternion reloadingRotationLocal = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
	public Interpolate reloadingInterpolation = new Interpolate(Interpolate.Type.SineWave);
	public AudioProperty reloadingAudio = new AudioProperty();

	Timer reloadingTimer = new Timer();

	public float dryFireDelay = 1.0f;
	public int shotCount = 1;

	Timer fireTimer = new Timer();


	public AudioProperty dryfiringAudio = new AudioProperty();


	/// <summary>
	/// Resolved once in FireInit; Fire reads the spawn position, the aim direction transform and
	/// the projectile parent from them.
	/// </summary>
	D2.ProjectileOrigin fireOrigin;
	D2.ProjectileVector fireVector;
	D2.ProjectileParent fireParent;




	public Subscription event_Fired = new Subscription();



	public static eFPS_Weapon[] AquireChildren(Component component)
	{


		return component.GetComponentsInChildren<eFPS_Weapon>();
	}

	void Awake()
	{
		// Sets the base class Transform from weaponTransform, so that field must be assigned
		// before Awake for the rest pose below to be read.
		Transform = weaponTransform;

		_positionStartLocal = Transform.localPosition;
		_rotationStartLocal = Transform.localRotation;


		// Starts hidden and disabled, so Update, Fire and Reload do nothing until Wield is called.
		visible = false;
		enabled = false;

		FireInit();
	}

	void Update()
	{
		// While the game is paused, no animation advances.
		if (Time.timeScale == 0.0f) {
			return;
		}

		// A wield or unwield animation returns true while running, which skips the reload step for
		// that frame.
		if (Wielding()) {
			return;
		}
		if (Reloading()) {
			return;
		}

	}

	public bool visible {
		set {
			RenderersEnabled = value;

		}
	}
	public void Show()
	{
		RenderersEnabled = true;
	}
	public void Hide()
	{
		RenderersEnabled = false;
	}



	bool isWielding
	{ get {
			return (wieldingTimer.isActive || unwieldingTimer.isActive);
		}
	}
	public void Wield()
	{
		wieldingTimer.Begin(wieldTime);
		unwieldingTimer.Reset();

		// Snaps to the lowered pose first, so the raise always starts from the same place wherever
		// the weapon was left.
		Transform.localPosition = wieldingPositionLocal;
		Transform.localRotation = wieldingRotationLocal;

		positionStart = Transform.localPosition;
		rotationStart = Transform.localRotation;

		positionEnd = _positionStartLocal;
		rotationEnd = _rotationStartLocal;

		wieldingInterpolation = wieldInterpolation;

		visible = true;
		enabled = true;

		audioWield.Play(audioSource);

	}

	public void UnWield()
	{
		unwieldingTimer.Begin(unWieldTime);
		wieldingTimer.Reset();


		// Starts from the current pose, so an unwield that interrupts a half-finished wield lowers
		// the weapon from where it is, without a jump.
		positionStart = Transform.localPosition;
		rotationStart = Transform.localRotation;

		positionEnd = wieldingPositionLocal;
		rotationEnd = wieldingRotationLocal;

		wieldingInterpolation = unWieldInterpolation;

		audioUnwield.Play(audioSource);
	}



	bool Wielding()
	{
		if (WieldUpdate()) {
			return true;
		}
		if (UnWieldUpdate()) {
			return true;
		}


		return false;

	}


	#region WieldUpdates

	bool WieldUpdate()
	{
		// Each frame the timer ratio is shaped by the curve and used to lerp both position and
		// rotation.
		if (!wieldingTimer.isActive) {
			return false;
		}

		float lerpTimeRatio = wieldingTimer.delta;
		float lerpTimeRatioShaped = wieldingInterpolation.Evaluate01(lerpTimeRatio);
		Transform.localPosition = Vector3.Lerp(positionStart, positionEnd, lerpTimeRatioShaped);
		Transform.localRotation = Quaternion.Lerp(rotationStart, rotationEnd, lerpTimeRatioShaped);

		if (!wieldingTimer.isDone) {
			return true;
		}

		// When finished, the timer is reset so isWielding becomes false and Fire is allowed again.
		wieldingTimer.Reset();


		return false;
	}

	bool UnWieldUpdate()
	{
		if (!unwieldingTimer.isActive) {
			return false;
		}

		float lerpTimeRatio = unwieldingTimer.delta;
		float lerpTimeRatioShaped = wieldingInterpolation.Evaluate01(lerpTimeRatio);
		Transform.localPosition = Vector3.Lerp(positionStart, positionEnd, lerpTimeRatioShaped);
		Transform.localRotation = Quaternion.Lerp(rotationStart, rotationEnd, lerpTimeRatioShaped);

		if (!unwieldingTimer.isDone) {
			return true;
		}

		unwieldingTimer.Reset();

		// Only the end of an unwield hides and disables the weapon, which stops Update until the
		// next Wield.
		visible = false;
		enabled = false;

		return false;
	}
	#endregion
	#region Reloading


	bool isReloading {
		get {
			return reloadingTimer.isActive;
		}
	}

	bool Reloading()
	{
		if (!reloadingTimer.isActive) {
			return false;
		}


		float a = reloadingInterpolation.Evaluate01(reloadingTimer.delta);

		Transform.localPosition = Vector3.Lerp(positionStart, positionEnd, a);
		Transform.localRotation = Quaternion.Lerp(rotationStart, rotationEnd, a);

		if (!reloadingTimer.isDone) {
			return true;
		}

		// At the end the transform snaps back to the rest pose and the current weapon's clip is
		// refilled to its clip size, so ammo is only restored when the animation completes.
		reloadingTimer.Reset();

		Transform.localPosition = _positionStartLocal;
		Transform.localRotation = _rotationStartLocal;


		if (Weapon.Current != null) {
			Weapon.Current.clip = Weapon.Current.properties.clipSize;
		}
		return false;
	}

	public void Reload()
	{
		if (!enabled) {
			return ;
		}
		if (Weapon.Current == null) {
			return;
		}

		// An overfull clip is clamped first; for example, a clip of 10 with clip size 8 becomes 8,
		// and the reload is then skipped as already full.
		Weapon.Current.clip = Mathf.Min(Weapon.Current.clip, Weapon.Current.properties.clipSize);
		if (Weapon.Current.clip == Weapon.Current.properties.clipSize) {
			return ;
		}

		reloadingTimer.Begin(Weapon.Current.properties.reloadTime);

		// The reload pose is lerped from the rest pose, with the reloading curve deciding how far
		// along the way the weapon is at each moment.
		positionStart = _positionStartLocal;
		rotationStart = _rotationStartLocal;

		positionEnd = reloadingPositionLocal;
		rotationEnd = reloadingRotationLocal;


		reloadingAudio.Play(audioSource);
	}

	#endregion
	#region Fireing


	bool isFiring {
		get {
			// True only between the start of a shot or dry-fire delay and its end.
			return (fireTimer.isActive && !fireTimer.isDone);
		}
	}

	void FireInit()
	{


		// Fire reads all three of these, so this runs in Awake before any shot can happen.
		fireOrigin = D2.ProjectileOrigin.Aquire(this.gameObject);
		fireVector = D2.ProjectileVector.Aquire(this.gameObject);
		fireParent = D2.ProjectileParent.Aquire(this.gameObject);
	}

	public void Fire()
	{
		if (!enabled) {
			return;
		}

		// The guards are checked before the clip is touched, so a blocked shot costs no ammo.
		if (isWielding) {
			return;
		}
		if (isReloading) {
			return;
		}
		if (isFiring) {
			return;
		}

		if (Weapon.Current == null) {
			return;
		}

		// An empty clip dry-fires instead, which also starts the shot delay, so repeated presses
		// are throttled.
		if (Weapon.Current.clip <= 0) {
			DryFire();
			return;
		}

		event_Fired.Publish();

		// One round is taken per trigger pull, whatever shotCount is.
		Weapon.Current.clip--;

		fireTimer.Begin(Weapon.Current.properties.fireDelay);

		if (ghost != null) {
			ghost.Fire();
		}

		if (muzzleFlash != null) {
			muzzleFlash.Begin();
		}

		D2.Projectile fireProjectile;
		// One projectile per shot; each comes from projectile.Retrieve and is skipped if it is not
		// a D2.Projectile.
		for (int i = 1; i <= shotCount; i++) {
			fireProjectile = projectile.Retrieve() as D2.Projectile;
			if (fireProjectile != null) {
				Vector3 fireVector3 = Vector3.forward;

				// Spread: each pellet gets random horizontal and vertical angles between -5 and +5
				// degrees, turned into a local direction. For example, 5 and 5 give (0.087, 0.087,
				// 1), which normalizes to about (0.087, 0.087, 0.992). A single shot flies
				// straight along local forward.
				if (shotCount > 1) {
					Vector2 fireAngles = Vector2.zero;
					fireAngles.x = Randomize.Float(-5.0f, +5.0f);
					fireAngles.y = Randomize.Float(-5.0f, +5.0f);


					fireVector3.x = Mathf.Sin(fireAngles.x * Mathf.Deg2Rad);
					fireVector3.y = Mathf.Sin(fireAngles.y * Mathf.Deg2Rad);
					fireVector3.Normalize();
				}
				fireProjectile.origin = fireOrigin.target.position;
				// The aim transform converts the local direction to world space.
				fireProjectile.vector = fireVector.target.TransformDirection(fireVector3);
				fireProjectile.parent = fireParent.transform;

				fireProjectile.range = Weapon.Current.properties.range;
				fireProjectile.damage = Randomize.Float(Weapon.Current.properties.damage);

				fireProjectile.Restore();
				fireProjectile.enabled = true;
			}
		}

	}

	/// <summary>
	/// Used for an empty clip; it plays the click and blocks firing for dryFireDelay seconds
	/// through the shared fire timer.
	/// </summary>
	public void DryFire()
	{
		if (ghost != null) {
			ghost.Dryfire();
		}
		dryfiringAudio.Play(audioSource);

		fireTimer.Begin(dryFireDelay);
	}
	#endregion




}
