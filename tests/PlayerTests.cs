using System;
using System.Linq;
using D2;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;
using Blueprint = D2.Inventory.Blueprinting.Weapon;
using Item = D2.Inventory.Itemized.Weapon;
using Medium = eFPS_ControlAssignment.DefaultTypes;
using Object = UnityEngine.Object;

public class PlayerTests : GameTest
{
	static readonly Vector2 centre = new Vector2(640, 360);
	eFPS_Controller controller;
	eFPS_POV pov;
	eFPS_Weapon[] guns;

	public PlayerTests ()
	{
		Item.Available.Clear();
		Item.Current = null;
		eFPS_Target.ActiveTargets.Clear();
		eFPS_Control.FindState("Default").controlEnabled = true;
		foreach (string axis in new[] { "MoveX", "MoveY", "LookX", "LookY" }) VirtualInput.FindAxis(axis).value = 0;
	}

	static GameObject Child (string name, Transform parent, Vector3 position, params Type[] components)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = position;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Ground and a player rig prefab (input, controller, view, one weapon per index; dress adds parts) instantiated
	/// as a scene holds it; each weapon's item (clip 2) is equipped.
	/// </summary>
	GameObject Rig (Medium medium = Medium.Keyboard, int weapons = 1, Action<GameObject> dress = null)
	{
		Box(new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		Projectile bullet = GameObject.CreatePrefab("Bullet").AddComponent<Projectile>();
		GameObject rig = GameObject.CreatePrefab("Player");
		rig.AddComponent<CharacterController>().center = Vector3.up;
		rig.AddComponent<eFPS_Control>();
		rig.AddComponent<eFPS_ControlAssignment>().defaultType = medium;
		rig.AddComponent<eFPS_VirtualInput>();
		eFPS_Controller c = rig.AddComponent<eFPS_Controller>();
		c.properties = ScriptableObject.CreateInstance<eFPS_ControllerProperties>();
		rig.AddComponent<ProjectileParent>();
		Transform head = Child("Head", rig.transform, new Vector3(0, 1.6f, 0)).transform;
		GameObject view = Child("Camera", head, Vector3.zero, typeof(Camera), typeof(eFPS_POV), typeof(ProjectileVector));
		eFPS_POV p = view.GetComponent<eFPS_POV>();
		p.controller = c;
		p.povTransform = view.transform;
		p.properties = ScriptableObject.CreateInstance<eFPS_POVProperties>();
		for (int i = 0; i < weapons; i++)
		{
			GameObject gun = Child("Weapon " + i, view.transform, new Vector3(0.25f, -0.25f, 0.4f));
			Transform pivot = Child("Pivot", gun.transform, Vector3.zero).transform;
			Transform model = Child("Model", pivot, Vector3.zero, typeof(MeshRenderer)).transform;
			Child("Muzzle", model, new Vector3(0, 0, 0.3f), typeof(ProjectileOrigin));
			eFPS_Ghost ghost = gun.AddComponent<eFPS_Ghost>();
			ghost.controller = c;
			ghost.pivotPrimary = model;
			ghost.pivotSecondary = pivot;
			ghost.properties = ScriptableObject.CreateInstance<eFPS_GhostProperties>();
			eFPS_Weapon weapon = gun.AddComponent<eFPS_Weapon>();
			weapon.weaponTransform = gun.transform;
			weapon.ghost = ghost;
			weapon.projectile = bullet;
			weapon.index = i;
			Blueprint blueprint = GameObject.CreatePrefab("Gun " + i).AddComponent<Blueprint>();
			blueprint.index = i;
			blueprint.baseProperties.clipSize = 2;
			Item.Available.Add((Item)blueprint.CreateItem());
		}
		if (dress != null) dress(rig);
		GameObject player = (GameObject)Object.Instantiate(rig);
		controller = player.GetComponent<eFPS_Controller>();
		pov = player.GetComponentInChildren<eFPS_POV>();
		guns = player.GetComponentsInChildren<eFPS_Weapon>(true);
		return player;
	}

	/// <summary>
	/// An on-screen EBJoystick (with the parts dress adds) in front of a UI camera, hit by touches at the screen centre.
	/// </summary>
	static void Stick (Action<GameObject, EBJoystick> dress)
	{
		GameObject ui = Make("UI", null, typeof(Camera), typeof(UICamera));
		ui.transform.position = new Vector3(0, 100, 0);
		ui.GetComponent<Camera>().orthographic = true;
		GameObject stick = GameObject.CreatePrefab("Stick");
		stick.transform.position = new Vector3(0, 100, 5);
		stick.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		dress(stick, stick.AddComponent<EBJoystick>());
		Object.Instantiate(stick);
	}

	static GameObject Box (Vector3 position, Vector3 size)
	{
		GameObject box = Make("Box", null, typeof(BoxCollider));
		box.transform.position = position;
		box.GetComponent<BoxCollider>().size = size;
		return box;
	}

	static PlayMakerFSM Rules ()
	{
		return Make("Rules", null, typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
	}

	static FootStepAudioClips Clips (params AudioClip[] clips)
	{
		FootStepAudioClips set = ScriptableObject.CreateInstance<FootStepAudioClips>();
		set.clipList.AddRange(clips);
		return set;
	}

	static int Shots ()
	{
		return Object.FindObjectsOfType<Projectile>().Count(s => s.enabled);
	}

	/// <summary>
	/// J1: with the keyboard medium, W held moves the rig forward along the ground; released, it comes to rest.
	/// </summary>
	[Fact]
	public void KeyboardWMovesRigForwardOnGroundAndReleaseStops ()
	{
		GameObject player = Rig();
		Engine.Frame(5);
		Vector3 start = player.transform.position;
		Input.Set("W", true);
		Engine.Frame(30);
		Vector3 moved = player.transform.position;
		Assert.True(moved.z - start.z > 1, "moved " + moved);
		Assert.Equal(start.x, moved.x, 3);
		Assert.Equal(start.y, moved.y, 2);
		Assert.True(controller.characterController.isGrounded);
		Input.Set("W", false);
		Engine.Frame(120);
		Vector3 rest = player.transform.position;
		Engine.Frame(10);
		Assert.Equal(rest, player.transform.position);
	}

	/// <summary>
	/// J1 / J2: the rig falls to the ground and the landing dips the view; a wall stops it and absorbs its throttle;
	/// AddForce pushes and Stop halts.
	/// </summary>
	[Fact]
	public void RigFallsWallAbsorbsThrottleForcePushesStopHalts ()
	{
		GameObject player = Rig();
		player.transform.position = new Vector3(0, 3, 0);
		GameObject wall = Box(new Vector3(0, 1, 5), new Vector3(10, 2, 1));
		float dip = 0;
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame();
			dip = Mathf.Min(dip, pov.transform.localPosition.y);
		}
		Assert.Equal(0, player.transform.position.y, 2);
		Assert.True(dip < -0.05f, "landing dip " + dip);
		Input.Set("W", true);
		Engine.Frame(30);
		Input.Set("W", false);
		Assert.Equal(4, player.transform.position.z, 2);
		Engine.Frame(3);
		Object.Destroy(wall);
		Engine.Frame(30);
		Assert.Equal(4, player.transform.position.z, 2);
		controller.AddForce(0, 0, 1);
		Engine.Frame(10);
		Assert.True(player.transform.position.z > 8, "pushed to " + player.transform.position.z);
		controller.Stop();
		float z = player.transform.position.z;
		Engine.Frame(10);
		Assert.Equal(z, player.transform.position.z, 3);
	}

	/// <summary>
	/// J1: the step snap climbs a low step and follows it down, but walking off a ledge is a fall, not a snap.
	/// </summary>
	[Fact]
	public void StepSnapClimbsLowStepButLedgeIsAFall ()
	{
		GameObject player = Rig();
		Box(new Vector3(0, 0.1f, 8), new Vector3(10, 0.2f, 6));
		Box(new Vector3(0, 0.5f, -20), new Vector3(10, 1, 10));
		Input.Set("W", true);
		Engine.Frame(20);
		Assert.Equal(0.2f, player.transform.position.y, 2);
		Engine.Frame(20);
		Assert.Equal(0, player.transform.position.y, 2);
		Input.Set("W", false);
		Engine.Frame(100);
		player.transform.position = new Vector3(0, 1, -17);
		Input.Set("W", true);
		for (int i = 0; i < 60 && player.transform.position.z < -14.4f; i++) Engine.Frame();
		Assert.True(player.transform.position.y > 0.9f, "at " + player.transform.position);
		Engine.Frame(40);
		Assert.Equal(0, player.transform.position.y, 2);
	}

	/// <summary>
	/// J1: a medium change enables the matching Virtual_FPS input component and disables the others; the
	/// joystick's stick then moves the rig.
	/// </summary>
	[Fact]
	public void MediumChangeEnablesOnlyMatchingVirtualInput ()
	{
		GameObject player = Rig();
		Engine.Frame();
		Virtual_FPS_Input keys = Object.FindObjectOfType<Virtual_FPS_Keyboard>();
		Virtual_FPS_Input touch = Object.FindObjectOfType<Virtual_FPS_Touch>();
		Virtual_FPS_Input pad = Object.FindObjectOfType<Virtual_FPS_Joystick>();
		Assert.Equal(new[] { true, false, false }, new[] { keys.enabled, touch.enabled, pad.enabled });
		VirtualInput.CurrentMedium = VirtualInput.Medium.Touch;
		Assert.Equal(new[] { false, true, false }, new[] { keys.enabled, touch.enabled, pad.enabled });
		VirtualInput.CurrentMedium = VirtualInput.Medium.Joystick;
		Assert.Equal(new[] { false, false, true }, new[] { keys.enabled, touch.enabled, pad.enabled });
		Application.platform = RuntimePlatform.WindowsPlayer;
		try
		{
			Input.SetAxis("Joystick Axis 2", -1);
			Engine.Frame(20);
		}
		finally
		{
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
		Assert.True(player.transform.position.z > 1, "moved " + player.transform.position);
	}

	/// <summary>
	/// J2: the mouse turns the body and pitches the camera, which stops at the pitch limit.
	/// </summary>
	[Fact]
	public void MouseLookTurnsBodyAndPitchStopsAtLimit ()
	{
		GameObject player = Rig();
		pov.properties.RotationPitchLimit = new Vector2(-30, 30);
		Engine.Frame();
		Input.SetAxis("Mouse Axis X", 1);
		Engine.Frame();
		Input.SetAxis("Mouse Axis X", 0);
		Engine.Frame(20);
		Assert.True(player.transform.eulerAngles.y > 1, "yaw " + player.transform.eulerAngles.y);
		Assert.Equal(0, pov.transform.forward.y, 3);
		Input.SetAxis("Mouse Axis Y", 5);
		Engine.Frame(30);
		Assert.Equal(0.5f, pov.transform.forward.y, 3);
		Assert.Equal(0, player.transform.forward.y, 3);
	}

	/// <summary>
	/// J2: eFPS_AutoPitch eases the view up to a target in its cone and holds it there, and back when it goes.
	/// </summary>
	[Fact]
	public void AutoPitchHoldsViewOnTargetAndEasesBack ()
	{
		Rig(dress: rig =>
		{
			eFPS_POV view = rig.GetComponentInChildren<eFPS_POV>();
			view.gameObject.AddComponent<eFPS_AutoPitch>().pov = view;
		});
		GameObject target = Make("Target", null);
		target.transform.position = new Vector3(0, 11.6f, 10);
		target.AddComponent<eFPS_Target>();
		Engine.Frame(90);
		Assert.Equal(31.5f, pov.pitchAuto, 2);
		Assert.Equal(Mathf.Sin(31.5f * Mathf.Deg2Rad), pov.transform.forward.y, 2);
		target.SetActive(false);
		Engine.Frame(180);
		Assert.Equal(0, pov.transform.forward.y, 2);
	}

	/// <summary>
	/// J2: a stomp source beside the player dips the view, and the weapon as much as one DoStomp; Z on the EffectTester bombs
	/// the view into a roll that settles.
	/// </summary>
	[Fact]
	public void StompDipsViewAndBombRollsItUntilItSettles ()
	{
		Rig();
		guns[0].ghost.properties.ShakeSpeed = 0;
		Transform model = guns[0].ghost.pivotPrimary;
		Engine.Frame(10);
		Make("Stomp", null, typeof(eFps_StompSource));
		Engine.Frame();
		Assert.True(pov.transform.localPosition.y < -0.5f, "dip " + pov.transform.localPosition.y);
		float dip = model.localRotation.x;
		Engine.Frame(60);
		Assert.Equal(0, pov.transform.localPosition.y, 2);
		float rest = model.localRotation.x;
		guns[0].ghost.DoStomp(1);
		Engine.Frame();
		Assert.Equal(dip, model.localRotation.x - rest, 0.0001f);
		Make("Tester", null, typeof(EffectTester)).GetComponent<EffectTester>().controller = controller;
		Input.Set("Z", true);
		Engine.Frame(3);
		Func<float> roll = () => Mathf.Abs(pov.transform.right.y) * 90;
		Assert.True(roll() > 5, "roll " + roll());
		Engine.Frame(240);
		Assert.True(roll() < 1, "roll " + roll());
	}

	/// <summary>
	/// J3: fire spends the clip of 2 on pooled projectiles flying from the muzzle, then dry-fires; R reloads the clip.
	/// </summary>
	[Fact]
	public void FiringSpendsClipOnPooledShotsThenDryFiresAndReloadRefills ()
	{
		Rig();
		int fired = 0;
		guns[0].event_Fired.Subscribe(() => fired++);
		Engine.Frame(20);
		Input.Set("mouse 0", true);
		Engine.Frame(40);
		Input.Set("mouse 0", false);
		Assert.Equal(2, fired);
		Assert.Equal(0, Item.Current.clip);
		Projectile[] shots = Object.FindObjectsOfType<Projectile>().Where(s => s.enabled).ToArray();
		Assert.Equal(2, shots.Length);
		Assert.All(shots, s => Assert.True(!s.isPrefabReference && s.transform.position.z > 1 && s.transform.forward.z > 0.99f));
		Input.Set("R", true);
		Engine.Frame(30);
		Assert.Equal(0, Item.Current.clip);
		Engine.Frame(40);
		Assert.Equal(2, Item.Current.clip);
	}

	/// <summary>
	/// J3: a shot flashes the muzzle, kicks the weapon and ejects a pooled shell that goes back after its time; an empty clip clicks
	/// and a dry fire kicks -0.1 as far.
	/// </summary>
	[Fact]
	public void ShotFlashesMuzzleEjectsShellAndEmptyClipClicks ()
	{
		GameObject prefab = GameObject.CreatePrefab("Shell");
		prefab.AddComponent<Rigidbody>();
		eFPS_Shell shell = prefab.AddComponent<eFPS_Shell>();
		Rig(dress: rig =>
		{
			eFPS_Weapon gun = rig.GetComponentInChildren<eFPS_Weapon>();
			gun.muzzleFlash = Child("Flash", gun.transform.parent, Vector3.forward, typeof(MeshRenderer), typeof(eFPS_MuzzleFlash))
				.GetComponent<eFPS_MuzzleFlash>();
			eFPS_ShellEjector ejector = gun.gameObject.AddComponent<eFPS_ShellEjector>();
			ejector.weapon = gun;
			ejector.shells = new[] { shell };
			gun.audioSource = gun.gameObject.AddComponent<eFPS_AudioSource>();
			gun.dryfiringAudio.audioClip = AudioClip.Create("click", 0.5f);
		});
		Renderer flash = guns[0].muzzleFlash.GetComponent<Renderer>();
		AudioSource click = guns[0].GetComponent<AudioSource>();
		Engine.Frame(20);
		Assert.False(flash.enabled);
		Input.Set("mouse 0", true);
		Engine.Frame(2);
		Input.Set("mouse 0", false);
		Assert.True(flash.enabled);
		Engine.Frame();
		float kick = guns[0].ghost.pivotSecondary.localPosition.z;
		eFPS_Shell live = Object.FindObjectsOfType<eFPS_Shell>().Single(s => s.enabled);
		Assert.True(live.Rigidbody.velocity.z >= 1, "shell " + live.Rigidbody.velocity);
		Engine.Frame(10);
		Assert.False(flash.enabled);
		Engine.Frame(60);
		Assert.False(live.enabled);
		Assert.False(click.isPlaying);
		Input.Set("mouse 0", true);
		Engine.Frame(10);
		Assert.Equal(0, Item.Current.clip);
		Assert.True(click.isPlaying);
		Input.Set("mouse 0", false);
		Engine.Frame(60);
		guns[0].DryFire();
		Engine.Frame();
		Assert.Equal(-0.1f * kick, guns[0].ghost.pivotSecondary.localPosition.z, 0.0001f);
	}

	/// <summary>
	/// J3: a weapon switch lowers the old weapon along its unwield curve, then hides and disables it, and raises the
	/// new one to its rest pose.
	/// </summary>
	[Fact]
	public void SwitchLowersOldWeaponOnItsUnwieldCurveAndRaisesNew ()
	{
		Rig(weapons: 2);
		guns[0].unWieldTime = 1;
		guns[0].unWieldInterpolation = new eFPS_Monobehaviour.Interpolate(eFPS_Monobehaviour.Interpolate.Type.Linear);
		Engine.Frame(20);
		Vector3 rest = guns[0].transform.localPosition;
		Item.Current = Item.Available[1];
		Engine.Frame(16);
		Assert.Equal(Vector3.Lerp(rest, guns[0].wieldingPositionLocal, 0.25f).y, guns[0].transform.localPosition.y, 2);
		Assert.Equal(rest, guns[1].transform.localPosition);
		Engine.Frame(50);
		Assert.Equal(new[] { false, true }, guns.Select(g => g.enabled));
		Assert.Equal(new[] { false, true }, guns.Select(g => g.GetComponentInChildren<Renderer>().enabled));
	}

	/// <summary>
	/// J4: moving or turning lowers the controller's accuracy and spreads the crosshair; a weapon's loss returns in
	/// 1 / returnRate s.
	/// </summary>
	[Fact]
	public void MovingTurningAndWeaponLossSpreadCrosshairAndRecover ()
	{
		Rig();
		eFPS_CrosshairAccuracy cross = Make("Crosshair", null, typeof(eFPS_CrosshairAccuracy)).GetComponent<eFPS_CrosshairAccuracy>();
		cross.controller = controller;
		cross.worstScaleLocal = new Vector3(3, 3, 3);
		Engine.Frame();
		Input.Set("W", true);
		Engine.Frame(10);
		Assert.Equal(0.5f, controller.accuracy, 1);
		Assert.Equal(2, cross.transform.localScale.x, 1);
		Input.Set("W", false);
		Engine.Frame(3);
		Assert.Equal(1, cross.transform.localScale.x, 3);
		Input.SetAxis("Mouse Axis X", 1);
		Engine.Frame(3);
		Input.SetAxis("Mouse Axis X", 0);
		Assert.Equal(0.5f, controller.accuracy, 1);
		Engine.Frame(3);
		controller.weaponAccuracy.accuracy = 0;
		Engine.Frame(30);
		Assert.Equal(0.5f, controller.accuracy, 1);
		Engine.Frame(31);
		Assert.Equal(1, controller.accuracy, 3);
	}

	/// <summary>
	/// J5: walking plays a step every delayTime, standing plays none, and a zone's clip set replaces the default
	/// while the player is inside it.
	/// </summary>
	[Fact]
	public void WalkingPlaysStepsAndZoneSwapsClips ()
	{
		GameObject player = Rig(dress: rig =>
		{
			FootStepAudioSource feet = rig.AddComponent<FootStepAudioSource>();
			feet.audioSource = rig.AddComponent<AudioSource>();
			feet.defaultAudio = Clips(AudioClip.Create("step", 0.1f));
			rig.AddComponent<eFPS_FootStepsAudio>().footStepAudioSource = feet;
		});
		AudioSource sound = player.GetComponent<AudioSource>();
		GameObject zone = new GameObject("Carpet");
		zone.SetActive(false);
		zone.transform.position = new Vector3(0, 1, 50);
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(10, 2, 40);
		zone.AddComponent<FootStepAudioZone>().m_audio = Clips();
		zone.SetActive(true);
		Func<int, int> steps = frames =>
		{
			int count = 0;
			for (int i = 0; i < frames; i++)
			{
				bool was = sound.isPlaying;
				Engine.Frame();
				if (sound.isPlaying && !was) count++;
			}
			return count;
		};
		Assert.Equal(0, steps(30));
		Input.Set("W", true);
		Assert.Equal(4, steps(60));
		steps(15);
		Assert.Equal(0, steps(60));
		Assert.Equal(2, steps(40));
	}

	/// <summary>
	/// J6: a drag on the on-screen look stick (EBJoystick via NGUI) reaches eFPS_Control's look through NGUI_Input and
	/// Virtual_FPS_Touch, and turns the player.
	/// </summary>
	[Fact]
	public void JoystickDragTurnsPlayerThroughTouchInput ()
	{
		GameObject player = Rig(Medium.Touch);
		Stick((stick, joystick) =>
		{
			NGUI_Joystick_Control_Vector vector = stick.AddComponent<NGUI_Joystick_Control_Vector>();
			vector.joystick = joystick;
			vector.xAxisName = "NGUI Axis 3";
			vector.yAxisName = "NGUI Axis 4";
			vector.isPan = true;
		});
		Engine.Frame();
		UICamera.Touch(centre, true);
		UICamera.Move(centre + new Vector2(50, 0));
		Engine.Frame();
		Assert.Equal(2, Virtual_FPS_Input.LookAxisX.value);
		Engine.Frame(20);
		UICamera.Touch(centre, false);
		Assert.True(player.transform.eulerAngles.y > 1, "yaw " + player.transform.eulerAngles.y);
	}

	/// <summary>
	/// J6: holding the on-screen fire stick fires through NGUI_Joystick_Control_Tap and Virtual_FPS_Touch; a double tap
	/// reloads through NGUI_Joystick_Control_DoubleTap.
	/// </summary>
	[Fact]
	public void FireStickPressFiresAndDoubleTapReloads ()
	{
		Rig(Medium.Touch);
		Stick((stick, joystick) =>
		{
			stick.AddComponent<NGUI_Joystick_Control_Tap>().joystick = joystick;
			stick.AddComponent<NGUI_Joystick_Control_DoubleTap>().joystick = joystick;
		});
		Engine.Frame(20);
		UICamera.Touch(centre, true);
		Engine.Frame(20);
		UICamera.Touch(centre, false);
		Assert.Equal(0, Item.Current.clip);
		Engine.Frame(30);
		Assert.Equal(0, Item.Current.clip);
		UICamera.Touch(centre, true);
		UICamera.Touch(centre, false);
		UICamera.Touch(centre, true);
		UICamera.Touch(centre, false);
		Engine.Frame(70);
		Assert.Equal(2, Item.Current.clip);
	}

	/// <summary>
	/// J6: FPSControlPhysical's mouse look reaches eFPS_Ghost, which sways the weapon, and its keys move only while held; vp_KeyboardControl
	/// fills its state.
	/// </summary>
	[Fact]
	public void PhysicalControlLookSwaysWeaponAndVpKeyboardFillsState ()
	{
		Rig();
		FPSControl.Current = FPSControl.Find("physical");
		guns[0].ghost.properties.ShakeSpeed = 0;
		Make("Old Input", null, typeof(FPSControlPhysical), typeof(vp_KeyboardControl));
		Engine.Frame(30);
		Transform model = guns[0].ghost.pivotPrimary;
		Quaternion rest = model.localRotation;
		Input.SetAxis("Mouse X", 3);
		Input.SetAxis("Vertical", 1);
		Input.Set("mouse 0", true);
		Engine.Frame(10);
		Assert.True(Quaternion.Angle(rest, model.localRotation) > 1, "sway " + Quaternion.Angle(rest, model.localRotation));
		vp_Control.State keys = vp_Control.FindState("Keyboard");
		Assert.Equal(new Vector2(0, 1), keys.movementVector);
		Assert.True(keys.fire);
		Input.Set("D", true);
		Engine.Frame();
		Assert.Equal(new Vector2(1, 0), FPSControl.Current.movementVector);
		Input.Set("D", false);
		Engine.Frame();
		Assert.Equal(Vector2.zero, FPSControl.Current.movementVector);
	}

	/// <summary>
	/// J37: SetFpsWeaponIndex in a state makes current the equipped weapon with that index, which the controller
	/// wields; NextEquipedWeapon then wraps back to the first.
	/// </summary>
	[Fact]
	public void SetFpsWeaponIndexWieldsMatchingWeapon ()
	{
		Rig(weapons: 2);
		PlayMakerFSM fsm = Rules();
		fsm.Fsm.AddState("Idle").AddTransition("PICK", "Pick");
		fsm.Fsm.AddState("Pick", new SetFpsWeaponIndex { weaponIndex = 1 }).AddTransition("NEXT", "Next");
		fsm.Fsm.AddState("Next", new NextEquipedWeapon());
		Engine.Frame(20);
		Assert.Equal(new[] { guns[0] }, controller.activeWeapons);
		fsm.SendEvent("PICK");
		Assert.Same(Item.Available[1], Item.Current);
		Engine.Frame(20);
		Assert.Equal(new[] { guns[1] }, controller.activeWeapons);
		Assert.Equal(new[] { false, true }, guns.Select(g => g.enabled));
		fsm.SendEvent("NEXT");
		Assert.Same(Item.Available[0], Item.Current);
	}

	/// <summary>
	/// J37: FireWeapon in a state fires the wielded weapon once; GetWeaponClipCount reads the clip it left.
	/// </summary>
	[Fact]
	public void FireWeaponActionFiresWieldedWeapon ()
	{
		Rig();
		FsmInt clip = new FsmInt();
		PlayMakerFSM fsm = Rules();
		fsm.Fsm.AddState("Idle").AddTransition("FIRE", "Fire");
		fsm.Fsm.AddState("Fire", new FireWeapon(), new GetWeaponClipCount { countVar = clip }).AddTransition("FINISHED", "Idle");
		Engine.Frame(20);
		fsm.SendEvent("FIRE");
		Assert.Equal(1, clip.Value);
		Assert.Equal(1, Shots());
		fsm.SendEvent("FIRE");
		Assert.Equal(1, clip.Value);
		Assert.Equal("Idle", fsm.Fsm.ActiveStateName);
	}

	/// <summary>
	/// J37: FpsControl and SetPlayerControl switch the player's control, GetPlayerControl reads it, and the rig moves
	/// and wields only with control.
	/// </summary>
	[Fact]
	public void PlayerControlActionsGateMovement ()
	{
		GameObject player = Rig();
		FsmBool got = new FsmBool();
		PlayMakerFSM fsm = Rules();
		fsm.Fsm.AddState("Off", new FpsControl { playerKey = "Player1", controlEnabled = false },
			new GetPlayerControl { playerName = "Player1", enabledVar = got }).AddTransition("ON", "On");
		fsm.Fsm.AddState("On", new SetPlayerControl { playerName = "Player1", enabled = true },
			new GetPlayerControl { playerName = "Player1", enabledVar = got });
		Input.Set("W", true);
		Engine.Frame(30);
		Assert.False(got.Value);
		Assert.Equal(0, player.transform.position.z, 3);
		Assert.Empty(controller.activeWeapons);
		fsm.SendEvent("ON");
		Assert.True(got.Value);
		Engine.Frame(30);
		Assert.True(player.transform.position.z > 1);
		Assert.Equal(guns, controller.activeWeapons);
	}
}
