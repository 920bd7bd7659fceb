/*
 * Tests that put the PlayMaker actions under test into states of a PlayMakerFSM, advance the
 * engine with Engine.Frame or send events, and then check the components, variables or scene the
 * actions changed. The Fsm helper gives most tests an "Idle" start state whose "GO" event enters
 * an "Act" state holding the actions. Other tests chain states through the "FINISHED" transition,
 * so one frame runs a whole chain. On and Switch read and set any component's on/off state in one
 * way, treating a ParticleSystem's playing state as its switch.
 */
using System;
using System.IO;
using D2.Actors;
using D2.Audio;
using D2.Audio.DualTracks;
using D2.Gibs;
using D2.Inventory.Pickups;
using D2.Inventory.UI;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Lornedor;
using Lornedor.Ragdolls;
using UnityEngine;
using Xunit;

public class ActionTests : GameTest
{
	/// <summary>
	/// The state added first is where the FSM starts (the chained tests below rely on this), so the
	/// actions in "Act" run only after "GO" is sent.
	/// </summary>
	static PlayMakerFSM Fsm (GameObject go, params FsmStateAction[] actions)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle").AddTransition("GO", "Act");
		fsm.Fsm.AddState("Act", actions);
		return fsm;
	}

	/// <summary>
	/// A ParticleSystem is checked through isPlaying. Every other component's enabled is read
	/// through dynamic, so a component type with no enabled member fails only at run time, with a
	/// binder exception.
	/// </summary>
	static bool On (Component c) { return c is ParticleSystem p ? p.isPlaying : (bool)((dynamic)c).enabled; }

	/// <summary>
	/// Mirror of On: a ParticleSystem is played or stopped, and any other component gets its
	/// enabled set through dynamic.
	/// </summary>
	static void Switch (Component c, bool on)
	{
		if (c is ParticleSystem p) { if (on) p.Play(); else p.Stop(); }
		else ((dynamic)c).enabled = on;
	}

	/// <summary>
	/// J35: each switch action, entered in an FSM state, turns its target's component to the asked state; SetRenderers with no target does nothing.
	/// </summary>
	[Fact]
	public void SwitchActionsSetTheirComponents ()
	{
		// Each row gives the component type to build, a factory for the action (it receives the
		// component so ColliderEnable can point at it), and the state the action should leave. The
		// factory is called a second time with null, only to name the action in the failure
		// message, so no factory may use its argument beyond a cast.
		var cases = new (Type type, Func<Component, FsmStateAction> act, bool on)[]
		{
			(typeof(Enemy), c => new AuthorizeActor { enabled = false }, false),
			(typeof(RandomAudioObject), c => new AuthorizeAudioObject { enabled = true }, true),
			(typeof(CharacterController), c => new AuthorizeCharacterController { enabled = false }, false),
			(typeof(D2.DamageCaster), c => new AuthorizeDamageCaster { enabled = true, searchChildren = true }, true),
			(typeof(D2.DamageZone), c => new AuthorizeDamageZone { enabled = false }, false),
			(typeof(eFPS_Target), c => new AuthorizeFpsTarget { enabled = false }, false),
			(typeof(GibManager), c => new AuthorizeGibManager { enabled = false }, false),
			(typeof(PickupSpawner), c => new AuthorizeItemSpawner(), true),
			(typeof(ManagedRagdoll), c => new AuthorizeManagedRagdoll { enabled = true }, true),
			(typeof(D2.MuzzleFlash), c => new AuthorizeMuzzleFlash { enabled = false }, false),
			(typeof(PlayerCamera), c => new AuthorizePlayerCamera { enabled = true }, true),
			(typeof(D2.ProjectileSpawner), c => new AuthorizeProjectileSpawner { enabled = false }, false),
			(typeof(SecondaryTrackTarget), c => new AuthorizeSecondaryTrackTarget { enabled = false }, false),
			(typeof(eFps_StompSource), c => new AutorizeStompSource { enabled = true }, true),
			(typeof(ManagedRagdoll), c => new ToggleRagdoll { active = false }, false),
			(typeof(BoxCollider), c => new ColliderEnable { collider = (Collider)c, shouldEnable = false }, false),
			(typeof(MeshRenderer), c => new SetRenderers { recursive = true, visible = false }, false),
			(typeof(ParticleSystem), c => new ToggleParticleSystem { on = true, recursive = true }, true),
			(typeof(EnemySpawn), c => new ActivateSpawners(), true),
		};
		var made = new (Component c, PlayMakerFSM fsm)[cases.Length];
		for (int i = 0; i < cases.Length; i++)
		{
			// Each object gets a Rigidbody beside the tested component, and GetComponent picks out
			// the tested one.
			Component c = Make(cases[i].type.Name, null, typeof(Rigidbody), cases[i].type).GetComponent(cases[i].type);
			made[i] = (c, Fsm(c.gameObject, cases[i].act(c)));
		}
		GameObject ui = new GameObject("UI");
		PlayMakerFSM uiFsm = Fsm(ui, new AuthorizeInventoryUI { enabled = false });
		Engine.Frame();
		Component ps = Array.Find(made, m => m.c is ParticleSystem).c;
		// The particle object's renderer starts off, so the check after the loop shows that
		// ToggleParticleSystem also switched the renderer back on.
		ps.renderer.enabled = false;
		for (int i = 0; i < cases.Length; i++)
		{
			// The component is first forced to the opposite of the expected state, so the
			// assertion passes only if the action changed it. For example, Enemy expects false, so
			// it is enabled here before AuthorizeActor runs.
			Switch(made[i].c, !cases[i].on);
			made[i].fsm.SendEvent("GO");
			Assert.True(cases[i].on == On(made[i].c), cases[i].act(null).GetType().Name);
		}
		Assert.True(ps.renderer.enabled);
		// AuthorizeInventoryUI acts on the static InventoryUI.Enabled rather than on a component.
		// It is set back to true afterwards because that static value outlives this test.
		uiFsm.SendEvent("GO");
		Assert.False(InventoryUI.Enabled);
		InventoryUI.Enabled = true;
		// The owner option names a game object, but the FsmGameObject is empty, so SetRenderers
		// has no target. Reaching "Act" without an exception is the whole check.
		PlayMakerFSM none = Fsm(new GameObject("None"), new SetRenderers { visible = false,
			gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = new FsmGameObject() } });
		Engine.Frame();
		none.SendEvent("GO");
		Assert.Equal("Act", none.Fsm.ActiveStateName);
	}

	/// <summary>
	/// J40: tween actions in a state move, scale and run a named SimpleTween over their time, after their delay.
	/// </summary>
	[Fact]
	public void TweenActionsMoveScaleAndRunNamedTweens ()
	{
		GameObject door = new GameObject("Door");
		SimpleTween tween = door.AddComponent<SimpleTween>();
		// The "Open" configuration moves the door to local (0, 4, 0) over 0.5 s. The midway assert
		// expects y = 2 after 15 frames, which is half of that time.
		tween.configurations.Add(new SimpleTween.NamedConfiguration { name = "Open", duration = 0.5f, dE = false, pE = new Vector3(0, 4, 0) });
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(1, 2, 0);
		box.transform.localScale = new Vector3(2, 2, 2);
		// The move runs at once, adding (0, 3, 0) over 0.5 s. The scale waits 0.5 s and then
		// multiplies per axis: (2,2,2) times (0.5,1,3) gives (1,2,6). BeginSimpleTween targets the
		// door rather than the owner.
		Fsm(box, new FreeTweenMoveBy { vector = new Vector3(0, 3, 0), time = 0.5f, delay = 0f },
			new FreeTweenScaleBy { vector = new Vector3(0.5f, 1, 3), time = 0.5f, delay = 0.5f },
			new BeginSimpleTween { tweenName = "Open", gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = door } });
		Engine.Frame();
		box.GetComponent<PlayMakerFSM>().SendEvent("GO");
		Engine.Frame(15);
		// After 15 frames the move is halfway: y = 2 + 1.5. The scale is still untouched because
		// its delay has not passed.
		Assert.Equal(3.5f, box.transform.position.y, 1);
		Assert.Equal(2f, door.transform.localPosition.y, 1);
		Assert.Equal(new Vector3(2, 2, 2), box.transform.localScale);
		// After 75 frames in all, every tween has finished at its end value: the box at y = 2 + 3,
		// the door at its configured position.
		Engine.Frame(60);
		Assert.Equal(new Vector3(1, 5, 0), box.transform.position);
		Assert.Equal(new Vector3(1, 2, 6), box.transform.localScale);
		Assert.Equal(new Vector3(0, 4, 0), door.transform.localPosition);
	}

	/// <summary>
	/// J41: SetAnimatorBool / Float / Int then GetAnimatorBool / Float / Int round-trip through the Animator in a PlayMakerFSM; GetAnimatorHash gives the id the Animator uses.
	/// </summary>
	[Fact]
	public void AnimatorActionsRoundTripParameters ()
	{
		GameObject go = Make("Animated", null, typeof(Animator));
		FsmBool b = new FsmBool();
		FsmFloat f = new FsmFloat();
		FsmInt n = new FsmInt(), hash = new FsmInt();
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		// One frame runs the three sets, follows "FINISHED" into "Get", and runs the gets there as
		// well.
		fsm.Fsm.AddState("Set", new SetAnimatorBool { parameter = "Open", Value = true }, new SetAnimatorFloat { parameter = "Speed", Value = 2.5f },
			new SetAnimatorInt { parameter = "Phase", Value = 3 }).AddTransition("FINISHED", "Get");
		fsm.Fsm.AddState("Get", new GetAnimatorBool { parameter = "Open", result = b }, new GetAnimatorFloat { parameter = "Speed", result = f },
			new GetAnimatorInt { parameter = "Phase", result = n }, new GetAnimatorHash { stringData = "Phase", hashVar = hash });
		Engine.Frame();
		Assert.Equal("Get", fsm.Fsm.ActiveStateName);
		Assert.True(b.Value);
		Assert.Equal(2.5f, f.Value);
		Assert.Equal(3, n.Value);
		// Reading the Animator with the stored hash returns the "Phase" value 3, so the hash is
		// the id the Animator uses for that name.
		Assert.Equal(3, go.GetComponent<Animator>().GetInteger(hash.Value));
	}

	/// <summary>
	/// J41: with everyFrame the animator actions repeat while the state runs: a set follows its variable, a damped set eases toward it, a get
	/// follows the Animator.
	/// </summary>
	[Fact]
	public void AnimatorActionsEveryFrameFollowChanges ()
	{
		GameObject go = Make("Animated", null, typeof(Animator));
		Animator animator = go.GetComponent<Animator>();
		// speed is shared with the first action, so changing its Value later must reach the
		// Animator on the next frame.
		FsmFloat speed = 1f, read = new FsmFloat();
		go.AddComponent<PlayMakerFSM>().Fsm.AddState("Run", new SetAnimatorFloat { parameter = "Speed", Value = speed, everyFrame = true },
			new GetAnimatorFloat { parameter = "Blend", result = read, everyFrame = true },
			new SetAnimatorFloat { parameter = "Lean", Value = 1f, dampTime = 0.5f, everyFrame = true });
		Engine.Frame();
		// These changes happen between frames, so only the actions that repeat every frame can
		// pick them up.
		speed.Value = 4f;
		animator.SetFloat("Blend", 0.5f);
		Engine.Frame();
		Assert.Equal(4f, animator.GetFloat("Speed"));
		Assert.Equal(0.5f, read.Value);
		// With a dampTime of 0.5 s, Lean only moves part of the way toward 1 in two frames. The
		// test expects it between 0.05 and 0.1.
		Assert.InRange(animator.GetFloat("Lean"), 0.05f, 0.1f);
	}

	/// <summary>
	/// J42: a state chain stores and reads a float in the owner's data store (every frame if asked), branches on IntEquals and runs FSMTest.
	/// </summary>
	[Fact]
	public void GeneralActionsStoreReadAndBranch ()
	{
		GameObject go = new GameObject("Logic");
		FsmFloat read = new FsmFloat(), other = 7f;
		FsmBool any = new FsmBool();
		FsmString text = new FsmString();
		FsmInt value = 3;
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Store", new SetFloatData { referenceName = "hp", variable = 4.5f }).AddTransition("FINISHED", "Read");
		// Reading the unknown name "none" overwrites other's 7 with 0. The assertion below expects
		// exactly that.
		fsm.Fsm.AddState("Read", new GetFloatData { referenceName = "hp", variable = read }, new GetFloatData { referenceName = "none", variable = other },
			new IntEquals { integer1 = value, intVariables = new FsmInt[] { 1, 3 }, anyEqual = new FsmEvent("MATCH"), noneEqual = new FsmEvent("MISS"), storeResult = any, everyFrame = true })
			.AddTransition("MATCH", "Matched").AddTransition("MISS", "Missed");
		// FSMTest formats with "yyyy", so the stored text is the current year.
		fsm.Fsm.AddState("Matched", new FSMTest { storeString = text, format = "yyyy" }).AddTransition("AGAIN", "Read");
		fsm.Fsm.AddState("Missed", new GetFloatData { referenceName = "hp", variable = read, everyFrame = true });
		Engine.Frame();
		Assert.Equal(4.5f, read.Value);
		Assert.Equal(0f, other.Value);
		Assert.True(any.Value);
		Assert.Equal("Matched", fsm.Fsm.ActiveStateName);
		Assert.Equal(System.DateTime.Now.Year.ToString(), text.Value);
		// Changing value to 2 and re-entering "Read" through "AGAIN" makes IntEquals miss. The
		// test checks the outcome right after SendEvent, with no frame, so the event and the
		// transitions it starts complete during the call.
		value.Value = 2;
		fsm.SendEvent("AGAIN");
		Assert.False(any.Value);
		Assert.Equal("Missed", fsm.Fsm.ActiveStateName);
		// Writing the stored "hp" directly shows the every-frame GetFloatData in "Missed"
		// following it on the next frame.
		D2.Data.NamedFloat.Find("hp", go).Value = 6f;
		Engine.Frame();
		Assert.Equal(6f, read.Value);
	}

	/// <summary>
	/// J42: ApplicationURL opens its url, AsyncAdditiveLoader adds a registered level beside the scene, LoadScene replaces the scene.
	/// </summary>
	[Fact]
	public void SceneActionsOpenUrlAndLoadLevels ()
	{
		int extra = 0, level = 0;
		// The registered callbacks count how many times each level is loaded.
		Application.RegisterLevel("ActionExtra", () => extra++);
		Application.RegisterLevel("ActionLevel", () => level++);
		GameObject menu = new GameObject("Menu");
		PlayMakerFSM fsm = menu.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Url", new ApplicationURL { url = "http://example.invalid" }).AddTransition("FINISHED", "Add");
		fsm.Fsm.AddState("Add", new AsyncAdditiveLoader { sceneName = "ActionExtra" }).AddTransition("LOAD", "Load");
		fsm.Fsm.AddState("Load", new LoadScene { sceneName = "ActionLevel" });
		// The console is redirected so the test can see the OpenURL line. The finally block
		// restores it even if a frame throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Engine.Frame(3); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL http://example.invalid", log.ToString());
		Assert.Equal(1, extra);
		// menu is compared with UnityEngine.Object's == overload. After the additive load it is
		// still alive; after LoadScene it compares equal to null because the scene was replaced.
		Assert.True(menu != null);
		fsm.SendEvent("LOAD");
		Assert.Equal(1, level);
		Assert.True(menu == null);
	}

	/// <summary>
	/// J42: GetAngleToObject measures in late update, then a Spherecast along the owner's forward hits the wall and sends its event.
	/// </summary>
	[Fact]
	public void PhysicsActionsMeasureAngleAndSpherecast ()
	{
		GameObject eye = new GameObject("Eye");
		// A 90° turn about y points the eye's forward along +x.
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject target = new GameObject("Target");
		// With height ignored, the direction to the target is (5, 0, 5), which is 45° from the +x
		// forward.
		target.transform.position = new Vector3(5, 3, 5);
		GameObject wall = Make("Wall", null, typeof(BoxCollider));
		// With a unit box, the wall's near face is at x = 9.5. A sphere of radius 0.5 cast from
		// the origin along +x touches it after 9, the distance asserted below.
		wall.transform.position = new Vector3(10, 0, 0);
		FsmFloat angle = new FsmFloat(), distance = new FsmFloat();
		FsmGameObject hit = new FsmGameObject();
		PlayMakerFSM fsm = eye.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Look", new GetAngleToObject { targetObject = target, ignoreHeight = true, storeAngle = angle }).AddTransition("FINISHED", "Cast");
		fsm.Fsm.AddState("Cast", new Spherecast { radius = 0.5f, direction = Vector3.forward, space = Space.Self, distance = 20f, repeatInterval = 0,
			hitEvent = new FsmEvent("HIT"), storeHitObject = hit, storeHitDistance = distance }).AddTransition("HIT", "Hit");
		fsm.Fsm.AddState("Hit");
		Engine.Frame();
		Assert.Equal(45f, angle.Value, 3);
		Assert.Equal("Hit", fsm.Fsm.ActiveStateName);
		Assert.Same(wall, hit.Value);
		Assert.Equal(9f, distance.Value, 3);
	}
}
