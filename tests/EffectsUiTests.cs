/*
 * Builds small scene objects for effect, UI and helper components, steps frames with Engine.Frame,
 * and checks the state each component leaves behind. Each test makes its own objects and sets
 * their fields before the first frame runs. Some objects are made inactive first, so that their
 * Awake and OnEnable see those fields. The nested monitor classes each own a Subscription that the
 * test publishes by hand to drive NGUI monitors. UiCamera gives touches and anchors a camera of
 * known size.
 */
using System.Linq;
using HutongGames.PlayMaker;
using Lornedor.Ragdolls;
using UnityEngine;
using Xunit;

public class EffectsUiTests : GameTest
{
	/// <summary>
	/// A toggle whose value the test sets, published through its own subscription.
	/// </summary>
	class LitToggle : NGUI_ToggleMonitor
	{
		public bool lit;
		public Subscription changed = new Subscription();
		/// <summary>
		/// The base's subscription is replaced in the constructor, which Unity runs inside
		/// AddComponent before any Awake or OnEnable. The test's later changed.Publish() calls then
		/// reach this monitor.
		/// </summary>
		public LitToggle () { subscription = changed; }
		/// <summary>
		/// The monitor reads this value whenever it refreshes, so the test sets lit first and then
		/// publishes.
		/// </summary>
		protected override bool boolValue { get { return lit; } }
	}

	/// <summary>
	/// A label monitor of the test's score.
	/// </summary>
	class ScoreText : NGUI_TextMonitor
	{
		public int score;
		public Subscription changed = new Subscription();
		public ScoreText () { subscription = changed; }
		/// <summary>
		/// With score 2 this yields "Score 2". That string is what the label must show after the
		/// first frame.
		/// </summary>
		protected override string subscriptionText { get { return "Score " + score; } }
	}

	/// <summary>
	/// A UI text with a fixed title.
	/// </summary>
	class TitleText : UI_Text
	{
		protected override string text { get { return "Title"; } }
	}

	static GameObject UiCamera ()
	{
		GameObject cam = Make("UI Camera", null, typeof(Camera), typeof(UICamera));
		cam.GetComponent<Camera>().orthographic = true;
		// Orthographic size 1 gives a half-height of one unit, which is why the anchor test
		// expects local y 1 for a top anchor.
		cam.GetComponent<Camera>().orthographicSize = 1;
		return cam;
	}

	/// <summary>
	/// J31: TimedPartibleBehavior replays its particles once per period (duration), not every frame after the first one.
	/// </summary>
	[Fact]
	public void TimedParticlesReplayOncePerPeriod ()
	{
		ParticleSystem ps = Make("Sparks", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ps.Stop();
		// Duration 0.5 is the period TimedPartibleBehavior waits between replays.
		ps.duration = 0.5f;
		ps.gameObject.AddComponent<TimedPartibleBehavior>();
		int plays = 0;
		for (int i = 0; i < 120; i++)
		{
			Engine.Frame();
			// A play is counted once and stopped at once, so the next count needs the behaviour to
			// start the system again. Without the Stop, one play would be counted on every frame
			// it lasts.
			if (!ps.isPlaying) continue;
			plays++;
			ps.Stop();
		}
		Assert.Equal(3, plays);
	}

	/// <summary>
	/// J31: finished effects clean up: particles deactivate or destroy their object when dead (watched again when
	/// reactivated), an emptied holder destroys itself, and the thread fix holds emission back for one frame.
	/// </summary>
	[Fact]
	public void FinishedEffectsCleanUp ()
	{
		GameObject kept = Make("Kept", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		GameObject gone = Make("Gone", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		// Only kept is told to deactivate, so gone is expected to be destroyed when its particles
		// die.
		kept.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		foreach (ParticleSystem p in new[] { kept.GetComponent<ParticleSystem>(), gone.GetComponent<ParticleSystem>() })
		{
			p.loop = false;
			// Non-looping with a 0.2 duration and lifetime, so both systems are dead well within
			// the 30 frames waited below.
			p.duration = p.startLifetime = 0.2f;
		}
		GameObject holder = Make("Holder", null, typeof(CFX_AutodestructWhenNoChildren));
		GameObject child = new GameObject("Child");
		child.transform.parent = holder.transform;
		GameObject fix = new GameObject("Fix");
		ParticleSystem inner = Make("Inner", fix.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		inner.Stop();
		fix.AddComponent<CFX_ShurikenThreadFix>();
		// Emission is checked straight after AddComponent; the fix must hold it off now and turn
		// it on, playing, within two frames.
		Assert.False(inner.enableEmission);
		Engine.Frame(2);
		Assert.True(inner.enableEmission && inner.isPlaying);
		Assert.True(holder != null);
		Object.Destroy(child);
		Engine.Frame(2);
		// Unity's overloaded == makes a destroyed object compare equal to null, so this is tested
		// with == rather than Assert.Null.
		Assert.True(holder == null);
		Engine.Frame(30);
		Assert.False(kept.activeSelf);
		Assert.True(gone == null);
		// Reactivating kept must restart the watch: it stays active for 15 frames, then
		// deactivates again once the particles die.
		kept.SetActive(true);
		Engine.Frame(15);
		Assert.True(kept.activeSelf);
		Engine.Frame(20);
		Assert.False(kept.activeSelf);
	}

	/// <summary>
	/// J31: effects turn, orbit, aim, move and tint objects each frame (zero-rate RotateBehavior stops, colour phase by
	/// distance), and the small setup scripts run.
	/// </summary>
	[Fact]
	public void EffectsTurnAimAndTintObjects ()
	{
		RotateBehavior spin = Make("Spin", null, typeof(RotateBehavior)).GetComponent<RotateBehavior>();
		spin.rate = new Vector3(0, 90, 0);
		GameObject auto = Make("Auto", null, typeof(CFX2_AutoRotate));
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3, 0, 3);
		TransformLookAtTarget look = Make("Look", null, typeof(TransformLookAtTarget)).GetComponent<TransformLookAtTarget>();
		look.target = target.transform;
		CFX_Demo_RotateCamera orbit = Make("Orbit", null, typeof(CFX_Demo_RotateCamera)).GetComponent<CFX_Demo_RotateCamera>();
		orbit.transform.position = new Vector3(0, 0, -2);
		orbit.rotationCenter = target.transform;
		orbit.speed = 90;
		// Near and far share one three-vertex mesh; reading .mesh later gives each object its own
		// copy, holding the colours its changer wrote.
		Mesh mesh = new Mesh { vertices = new Vector3[3] };
		GameObject near = Make("Near", null, typeof(MeshFilter));
		GameObject far = Make("Far", null, typeof(MeshFilter));
		// Far sits three units up, and the asserts below expect its colour on a different phase
		// than near.
		far.transform.position = new Vector3(0, 3, 0);
		GameObject ripple = Make("Ripple", null, typeof(MeshFilter));
		ripple.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right } };
		ripple.AddComponent<ColorChangerVertex>();
		foreach (GameObject go in new[] { near, far })
		{
			go.GetComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<ColorChanger>();
		}
		Transform drift = Make("Drift", null, typeof(CFX_Demo_RandomDirectionTranslate)).transform;
		GameObject misc = Make("Misc", null, typeof(Set60Fps), typeof(EnhanceCharacterJoint));
		// Look faces target (3,0,3) from the origin, so its yaw is atan2(3,3) = 45. Orbit starts
		// at offset (-3,-5) from the target and must end at offset (-5,3), i.e. (-2,0,6): the same
		// radius, turned a quarter turn.
		Engine.Frame(60);
		Assert.Equal(90f, spin.transform.eulerAngles.y, 1);
		Assert.Equal(40f, auto.transform.eulerAngles.y, 1);
		Assert.Equal(45f, look.transform.eulerAngles.y, 1);
		Assert.Equal(-2f, orbit.transform.position.x, 2);
		Assert.Equal(6f, orbit.transform.position.z, 2);
		spin.rate = Vector3.zero;
		Engine.Frame();
		// A zero rate must make RotateBehavior disable itself within the next frame.
		Assert.False(spin.enabled);
		// The expected colours are recomputed from this time, so no frame may run between here and
		// the colour asserts.
		float t = Time.timeSinceLevelLoad;
		Color[] a = near.GetComponent<MeshFilter>().mesh.colors, b = far.GetComponent<MeshFilter>().mesh.colors;
		Assert.True(a.All(c => c == a[0]) && a.Length == 3);
		Assert.Equal(Mathf.Abs(Mathf.Sin(t)), a[0].r, 4);
		Assert.Equal(Mathf.Abs(Mathf.Sin(t * 0.45f + 1)), b[0].g, 4);
		Color[] r = ripple.GetComponent<MeshFilter>().mesh.colors;
		Assert.Equal(Mathf.Abs(Mathf.Sin(t * 1.2f)), r[0].b, 4);
		// The ripple's two vertices differ only in phase: vertex 0 follows sin(1.2t) and vertex 1
		// follows sin(1.2t + 1).
		Assert.Equal(Mathf.Abs(Mathf.Sin(t * 1.2f + 1)), r[1].b, 4);
		Assert.True(drift.position.x == 0 && drift.position.y == 0 && drift.position.z > 0);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.NotNull(misc.GetComponent<CharacterJoint>());
	}

	/// <summary>
	/// J32: buttons react to NGUI touches at a screen point: press tints, click activates a target and sends FSM
	/// events; a disabled button ignores touches and greys (at once when re-enabled), a key binding clicks unless an
	/// input has focus, and re-enabling fades back to the default colour.
	/// </summary>
	[Fact]
	public void ButtonsReactToTouchesAndKeys ()
	{
		UiCamera();
		GameObject panel = new GameObject("Panel");
		panel.SetActive(false);
		GameObject logic = new GameObject("Logic");
		PlayMakerFSM fsm = logic.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle").AddTransition("OPEN", "Open");
		fsm.Fsm.AddState("Open").AddTransition("CLICKED", "Clicked");
		fsm.Fsm.AddState("Clicked");
		GameObject go = Make("Button", null, typeof(BoxCollider), typeof(UISprite), typeof(UIButton), typeof(UIButtonActivate),
			typeof(NGUI_FSM_Button), typeof(UIOnClickEvent), typeof(UIButtonKeyBinding));
		go.transform.position = new Vector3(0, 0, 5);
		UIButton button = go.GetComponent<UIButton>();
		go.GetComponent<UIButtonActivate>().target = panel;
		go.GetComponent<NGUI_FSM_Button>().eventName = "OPEN";
		go.GetComponent<UIOnClickEvent>().fsm = fsm;
		go.GetComponent<UIOnClickEvent>().eventName = "CLICKED";
		go.GetComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		Vector2 centre = new Vector2(640, 360);
		Engine.Frame();
		UICamera.Touch(centre, true);
		// Twenty frames let the press tint finish before the sprite colour is compared with the
		// pressed colour.
		Engine.Frame(20);
		Assert.Equal(button.pressed, go.GetComponent<UISprite>().color);
		// The release over the same point counts as a click: it shows the panel and sends OPEN
		// then CLICKED. CLICKED only leads anywhere from Open, so reaching Clicked also proves the
		// two events arrived in that order.
		UICamera.Touch(centre, false);
		Assert.True(panel.activeSelf);
		Assert.Equal("Clicked", fsm.Fsm.ActiveStateName);

		panel.SetActive(false);
		button.isEnabled = false;
		Engine.Frame(20);
		Assert.Equal(button.disabledColor, go.GetComponent<UISprite>().color);
		UICamera.Touch(centre, true);
		UICamera.Touch(centre, false);
		Assert.False(panel.activeSelf);
		button.enabled = false;
		button.enabled = true;
		// No frame runs between the disable and the enable, so the disabled colour must be applied
		// immediately on re-enable.
		Assert.Equal(button.disabledColor, go.GetComponent<UISprite>().color);

		// While an input has focus, the Return binding must not click, so the panel stays hidden.
		UICamera.inputHasFocus = true;
		// The key is held for one frame and released on the next, giving the binding a full press
		// and release.
		Input.Set("Return", true);
		Engine.Frame();
		Input.Set("Return", false);
		Engine.Frame();
		Assert.False(panel.activeSelf);
		UICamera.inputHasFocus = false;
		Input.Set("Return", true);
		Engine.Frame();
		Input.Set("Return", false);
		Engine.Frame();
		Assert.True(panel.activeSelf);
		button.isEnabled = true;
		// After re-enabling, the sprite fades back over these frames to white, its default colour.
		Engine.Frame(20);
		Assert.Equal(Color.white, go.GetComponent<UISprite>().color);
	}

	/// <summary>
	/// J32: monitors show their value at once and follow each publication until destroyed; a UI text fills at Start.
	/// </summary>
	[Fact]
	public void MonitorsFollowPublishedValues ()
	{
		GameObject on = Make("On", null, typeof(UISprite)), off = Make("Off", null, typeof(UISprite));
		LitToggle toggle = new GameObject("Toggle").AddComponent<LitToggle>();
		toggle.spriteOn = on.GetComponent<UISprite>();
		toggle.spriteOff = off.GetComponent<UISprite>();
		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		GameObject scoreObject = new GameObject("Score");
		// The score is set while the object is inactive, so the monitor shows "Score 2" from its
		// first refresh.
		scoreObject.SetActive(false);
		ScoreText score = scoreObject.AddComponent<ScoreText>();
		score.label = label;
		score.score = 2;
		scoreObject.SetActive(true);
		TitleText title = new GameObject("Title").AddComponent<TitleText>();
		title.label = new GameObject("TitleLabel").AddComponent<UILabel>();
		Engine.Frame();
		Assert.True(off.activeSelf && !on.activeSelf);
		Assert.Equal("Score 2", label.text);
		Assert.Equal("Title", title.label.text);
		toggle.lit = true;
		// Publishing updates the monitors at once: the asserts that follow run without a frame in
		// between.
		toggle.changed.Publish();
		score.score = 5;
		score.changed.Publish();
		Assert.True(on.activeSelf && !off.activeSelf);
		Assert.Equal("Score 5", label.text);
		// Once the object is destroyed and a frame has passed, further publications must leave the
		// label at "Score 5".
		Object.Destroy(scoreObject);
		Engine.Frame();
		score.score = 9;
		score.changed.Publish();
		Assert.Equal("Score 5", label.text);
	}

	/// <summary>
	/// J32: the language popup lists the languages and sets the chosen one; ColorWrapper keeps its colour; UIAnchorLocal pins to a screen side.
	/// </summary>
	[Fact]
	public void PopupWrapperAndAnchorDriveWidgets ()
	{
		Localization loc = new GameObject("Localization").AddComponent<Localization>();
		// The null entry must be skipped, leaving the popup with only English and French.
		loc.languages = new[] { new TextAsset { name = "English" }, null, new TextAsset { name = "French" } };
		UIPopupList popup = Make("Languages", null, typeof(UIPopupList), typeof(LanguageSelection)).GetComponent<UIPopupList>();
		ColorWrapper wrapper = Make("Tinted", null, typeof(UISprite), typeof(ColorWrapper)).GetComponent<ColorWrapper>();
		wrapper.color = Color.red;
		GameObject cam = UiCamera();
		UIAnchorLocal anchor = Make("Anchor", cam.transform, typeof(UIAnchorLocal)).GetComponent<UIAnchorLocal>();
		anchor.side = UIAnchorLocal.Side.TopRight;
		anchor.relativeOffset = new Vector2(-0.5f, 0);
		Engine.Frame();
		Assert.Equal(new[] { "English", "French" }, popup.items);
		Assert.Equal("English", popup.selection);
		popup.selection = "French";
		Assert.Equal("French", loc.currentLanguage);
		wrapper.GetComponent<UISprite>().color = Color.blue;
		Engine.Frame();
		// Changing the sprite's colour directly does not stick: ColorWrapper puts red back on the
		// next frame.
		Assert.Equal(Color.red, wrapper.GetComponent<UISprite>().color);
		Assert.Equal(0f, anchor.transform.localPosition.x, 3);
		Assert.Equal(1f, anchor.transform.localPosition.y, 3);
	}

	/// <summary>
	/// J34: the component helpers switch the colliders, renderers, bodies and particles under an object
	/// (eMonobehaviour's sets are taken in Awake, EnhancedMonobehaviour's on first use).
	/// </summary>
	[Fact]
	public void HelpersSwitchChildComponents ()
	{
		GameObject root = new GameObject("Root");
		Transform limb = Make("Limb", root.transform, typeof(BoxCollider), typeof(MeshRenderer), typeof(Rigidbody), typeof(ParticleSystem)).transform;
		ManagedRagdoll doll = root.AddComponent<ManagedRagdoll>();
		// Late is created after the ragdoll, so the ragdoll's component sets do not include it.
		// That is why late keeps its collider and renderer on.
		Transform late = Make("Late", root.transform, typeof(BoxCollider), typeof(MeshRenderer)).transform;
		doll.isEnabled = false;
		Assert.True(!limb.collider.enabled && !limb.renderer.enabled && limb.rigidbody.isKinematic);
		Assert.True(late.collider.enabled && late.renderer.enabled);
		// TransformLookAtTarget is used here only for its inherited Enabled setters, which gather
		// their sets on first use.
		TransformLookAtTarget helper = root.AddComponent<TransformLookAtTarget>();
		helper.CollidersEnabled = true;
		helper.RenderersEnabled = true;
		helper.RigidbodysEnabled = true;
		helper.ParticleSystemsEnabled = false;
		Assert.True(limb.collider.enabled && limb.renderer.enabled && !limb.rigidbody.isKinematic);
		Assert.False(limb.particleSystem.isPlaying);
		// The static helpers gather colliders and renderers at call time, so they reach late as
		// well as limb.
		Lornedor.eColliders.Toggle(Lornedor.eColliders.AquireColliders(root.transform), false);
		Lornedor.eRenderer.Toggle(Lornedor.eRenderer.AquireRenderers(root.transform), false);
		Assert.True(!late.collider.enabled && !limb.collider.enabled && !late.renderer.enabled);
	}

	/// <summary>
	/// J34: vector, rect, mask and transform helpers.
	/// </summary>
	[Fact]
	public void MathAndTransformHelpers ()
	{
		Assert.Equal(new Vector2(2, 1), Lornedor.eVector2.Constrain(new Vector2(2, 1), new Vector2(4, 1)));
		// Both expectations fit scaling by the smaller bound-to-size ratio. For (2,1) in (4,1),
		// min(4/2, 1/1) = 1 keeps (2,1). For (1,2), min(4/1, 1/2) = 0.5 gives (0.5,1).
		Assert.Equal(new Vector2(0.5f, 1), Lornedor.eVector2.Constrain(new Vector2(1, 2), new Vector2(4, 1)));
		Assert.True(Lornedor.eVector2.Inhabbits(new Vector2(3, 1), new Vector2(1, 1), new Vector2(2, 2)));
		// The range (1,3) includes its upper end 3 but not 3.5.
		Assert.True(new Vector2(1, 3).Encompasses(3) && !new Vector2(1, 3).Encompasses(3.5f));
		Rect room = new Rect(0, 0, 4, 4);
		Assert.True(room.Intersects(new Rect(3, 3, 2, 2)));
		Assert.True(new Rect(1, 1, 1, 1).Intersects(room));
		// Rects that only share the edge x = 4 do not count as intersecting.
		Assert.False(room.Intersects(new Rect(4, 0, 2, 2)));
		Assert.True(room.Intersects(room) && room.Intersects(new Rect(1, -1, 2, 6)));
		Assert.True(room.GridInteresects(new Rect(3, 3, 2, 2)) && !room.GridInteresects(new Rect(4, 0, 2, 2)));
		Assert.Equal(new Vector2(4, 4), room.Max());
		// Combine ORs the masks: 8 | (32 | 8) = 40, so Layers lists 3 and 5.
		LayerMask mask = ((LayerMask)(1 << 3)).Combine((LayerMask)((1 << 5) | (1 << 3)));
		Assert.Equal((1 << 3) | (1 << 5), mask.value);
		Assert.Equal(new[] { 3, 5 }, mask.Layers());

		Transform parent = new GameObject("Parent").transform;
		parent.position = new Vector3(1, 2, 3);
		parent.rotation = Quaternion.Euler(0, 90, 0);
		// The parent is moved, turned and scaled, so the child checks below prove that CreateChild
		// resets local position and scale.
		parent.localScale = Vector3.one * 2;
		Transform a = parent.CreateChild("A"), b = Lornedor.eTransform.CreateChild(parent, "B");
		foreach (Transform child in new[] { a, b })
		{
			Assert.Same(parent, child.parent);
			Assert.Equal(parent.position, child.position);
			Assert.Equal(Vector3.one, child.localScale);
		}
		Transform free = new GameObject("Free").transform;
		free.Mimic(a);
		Assert.Equal(a.position, free.position);
		// MimicLocal copies local values, so free takes the parent's local scale of 2.
		Lornedor.eTransform.MimicLocal(free, parent);
		Assert.Equal(parent.localScale, free.localScale);
		Assert.Equal(new[] { a, b }, parent.ChildList());
	}
}
