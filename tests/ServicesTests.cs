using D2;
using D2.Audio;
using D2.Audio.DualTracks;
using D2.Audio.TrackBlenders;
using D2.Data;
using Lornedor;
using Lornedor.Caches;
using Lornedor.Dungeons.Random;
using Lornedor.StateMaps;
using Lornedor.Timers;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// J25: a confirmed transaction deducts and saves the total; a cancelled or unaffordable one does not.
	/// </summary>
	[Fact]
	public void TransactionConfirmDeductsAndSavesCancelDoesNot ()
	{
		Currency cash = Currency.Find(Currency.Types.Cash);
		cash.total = 10;
		bool? result = null;
		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 4, ok => result = ok);
		Currency.Transaction.CurrentCancel();
		Assert.Equal(false, result);
		Assert.Equal(10, cash.total);

		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 4, ok => result = ok);
		Currency.Transaction.CurrentComfirm();
		Assert.Equal(true, result);
		Assert.Null(Currency.Transaction.Curret);
		Assert.Equal(6, cash.total);
		PlayerPrefs.Reload();
		Assert.Equal(6, PlayerPrefs.GetInt("Cash"));

		Currency.Transaction tooDear = new Currency.Transaction(Currency.Types.Cash, 7, ok => result = ok);
		Assert.False(tooDear.Confirm());
		Assert.Equal(6, cash.total);
	}

	/// <summary>
	/// J28: Lornedor.Event and Subscription call their subscribers and skip unsubscribed ones.
	/// </summary>
	[Fact]
	public void EventsDeliverToSubscribersOnly ()
	{
		int calls = 0, plain = 0;
		float got = 0;
		Lornedor.Event e = new Lornedor.Event();
		Lornedor.Event.Delegate count = () => calls++;
		e.Subscribe(count);
		e.Trigger();
		e.Unsubscribe(count);
		e.Trigger();
		Assert.Equal(1, calls);

		Subscription s = new Subscription();
		Subscription.FloatDelegate take = f => got = f;
		s.Subscribe(take);
		s.Subscribe(() => plain++);
		s.Publish(2.5f);
		s.Unsubscribe(take);
		s.Publish(7f);
		Assert.Equal(2.5f, got);
		Assert.Equal(2, plain);
	}

	/// <summary>
	/// J33: NamedFloat.Find creates a value on an object once and finds the same one again.
	/// </summary>
	[Fact]
	public void NamedFloatFindCreatesThenFinds ()
	{
		GameObject holder = new GameObject("Holder");
		NamedFloat.Find("speed", holder).Value = 3;
		Assert.Equal(3, NamedFloat.Find("speed", holder).Value);
		Assert.NotNull(holder.GetComponent<DataStore>());
		Assert.Equal(0, NamedFloat.Find("speed", new GameObject("Other")).Value);
	}

	/// <summary>
	/// Adds a component whose fields are set before its Awake, as a scene would have them.
	/// </summary>
	static T Add<T> (GameObject go, System.Action<T> set) where T : Component
	{
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	static UILabel Label (string name)
	{
		return Make(name, null, typeof(UILabel)).GetComponent<UILabel>();
	}

	/// <summary>
	/// J25: NGUI_Currency shows its wallet and NGUI_Transaction the current cost and type, refreshed on every change.
	/// </summary>
	[Fact]
	public void CurrencyLabelsFollowWalletAndCurrentTransaction ()
	{
		Currency.Transaction.Curret = null;
		Currency ears = Currency.Find(Currency.Types.Ears);
		ears.total = 900;
		UILabel wallet = Label("Wallet"), cost = Label("Cost"), kind = Label("Kind");
		Add<NGUI_Currency>(wallet.gameObject, c => { c.currencyType = Currency.Types.Ears; c.label = wallet; });
		Add<NGUI_Transaction>(cost.gameObject, c => c.label = cost);
		Add<NGUI_Transaction>(kind.gameObject, c => { c.label = kind; c.type = NGUI_Transaction.Type.Currency; });
		Assert.Equal("900 0 ", wallet.text + " " + cost.text + " " + kind.text);

		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Ears, 250, null);
		Assert.Equal("900 250 Ears", wallet.text + " " + cost.text + " " + kind.text);
		Currency.Transaction.CurrentComfirm();
		Assert.Equal("650 0 ", wallet.text + " " + cost.text + " " + kind.text);
		ears.total = -5;
		Assert.Equal("0", wallet.text);
	}

	/// <summary>
	/// J26: a CachedObject prefab retrieved from AssetCache is returned with its renderers and colliders off and restored with them on.
	/// </summary>
	[Fact]
	public void CachedObjectReturnsDarkAndRestoresLit ()
	{
		GameObject prefab = GameObject.CreatePrefab("Crate");
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<MeshRenderer>();
		CachedObject asset = prefab.AddComponent<CachedObject>();

		CachedObject crate = (CachedObject)AssetCache.Retrieve(asset);
		crate.Restore();
		Assert.True(crate.renderer.enabled && crate.collider.enabled && crate.enabled);
		Assert.Equal("Active", crate.transform.parent.name);
		Assert.Null(crate.Retrieve());

		crate.Return();
		Assert.False(crate.renderer.enabled || crate.collider.enabled || crate.enabled);
		Assert.Equal("Inactive", crate.transform.parent.name);

		Assert.Same(crate, AssetCache.Retrieve(asset));
		crate.Restore();
		Assert.True(crate.renderer.enabled && crate.collider.enabled && crate.enabled);
		Assert.NotSame(crate, AssetCache.Retrieve(asset));
	}

	/// <summary>
	/// J26: Disable only hides (renderers off unless on an ignored layer, particles stopped; colliders, behaviours and bodies kept); Restore after Return brings back the saved states.
	/// </summary>
	[Fact]
	public void CachedObjectDisableHidesOnlyAndRestoreKeepsSavedStates ()
	{
		GameObject prefab = GameObject.CreatePrefab("Brazier");
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<ParticleSystem>();
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		CachedObject brazier = (CachedObject)AssetCache.Retrieve(prefab.AddComponent<CachedObject>());
		ParticleSystem fire = brazier.GetComponent<ParticleSystem>();
		brazier.Restore();
		Assert.True(fire.isPlaying && brazier.rigidbody.isKinematic);
		brazier.Disable();
		Assert.False(brazier.renderer.enabled || fire.isPlaying);
		Assert.True(brazier.collider.enabled && brazier.enabled);
		brazier.Return();
		brazier.Restore();
		Assert.True(fire.isPlaying && brazier.renderer.enabled && brazier.rigidbody.isKinematic);
		RenderersMap.Object.ignoreLayers = 1 << 8;
		brazier.gameObject.layer = 8;
		brazier.Disable();
		RenderersMap.Object.ignoreLayers = 0;
		Assert.True(brazier.renderer.enabled);
	}

	/// <summary>
	/// J26: an autoCache scene object precaches cachedCount dark copies and switches itself off; Retrieve hands those out before making more.
	/// </summary>
	[Fact]
	public void AutoCacheSceneObjectPrecachesItsCopies ()
	{
		GameObject torch = new GameObject("Torch", typeof(MeshRenderer));
		CachedObject asset = Add<CachedObject>(torch, c => { c.autoCache = true; c.cachedCount = 2; });
		Assert.False(torch.activeSelf);
		CachedObject first = (CachedObject)AssetCache.Retrieve(asset);
		Assert.Equal("Torch 001", first.name);
		Assert.True(first.gameObject.activeSelf && !first.renderer.enabled);
		Assert.Equal("Torch 002", AssetCache.Retrieve(asset).name);
		Assert.Equal("Torch 003", AssetCache.Retrieve(asset).name);
	}

	static SimpleTween Door (params SimpleTween.NamedConfiguration[] configurations)
	{
		SimpleTween door = new GameObject("Door").AddComponent<SimpleTween>();
		door.configurations.AddRange(configurations);
		return door;
	}

	static SimpleTween.NamedConfiguration Move (string name, float delay, float y)
	{
		return new SimpleTween.NamedConfiguration { name = name, delay = delay, duration = 1, pE = new Vector3(0, y, 0) };
	}

	/// <summary>
	/// J27: a SimpleTween "Open" configuration waits out its delay, then moves its target from where it stands to the end over its duration, pausing with timeScale.
	/// </summary>
	[Fact]
	public void SimpleTweenOpenMovesTargetOverItsDuration ()
	{
		SimpleTween door = Door(Move("Open", 0.5f, 4));
		door.transform.localPosition = new Vector3(0, 2, 0);
		door.Execute("Open");
		Engine.Frame(15);
		Assert.Equal(2, door.transform.localPosition.y);
		Engine.Frame(45);
		Assert.Equal(3, door.transform.localPosition.y, 0.1);
		Time.timeScale = 0;
		Engine.Frame(30);
		Assert.Equal(3, door.transform.localPosition.y, 0.1);
		Time.timeScale = 1;
		Engine.Frame(40);
		Assert.Equal(4, door.transform.localPosition.y);
		Assert.False(TimerDaemon.Singleton.enabled);
	}

	/// <summary>
	/// J27: a second SimpleTween Execute during a running zero-delay tween stops the first, so the target holds through the new delay.
	/// </summary>
	[Fact]
	public void SecondExecuteStopsRunningZeroDelayTween ()
	{
		SimpleTween door = Door(Move("Open", 0, 4), Move("Close", 0.5f, 0));
		door.Execute("Open");
		Engine.Frame(30);
		float y = door.transform.localPosition.y;
		Assert.Equal(2, y, 0.1);
		door.Execute("Close");
		Engine.Frame(15);
		Assert.Equal(y, door.transform.localPosition.y);
		Engine.Frame(90);
		Assert.Equal(0, door.transform.localPosition.y);
	}

	/// <summary>
	/// J27: a FreeTween agent holds its target through the delay, then eases it to the end and is dropped.
	/// </summary>
	[Fact]
	public void FreeTweenWaitsThenEasesToEnd ()
	{
		Transform box = new GameObject("Box").transform;
		FreeTween.Agent agent = new FreeTween.Agent { delay = new FreeTween.TimeDelay(0.5f), tween = new FreeTween.TimedTween(1), interpolation = new Interpolation(Interpolation.Type.EaseInCubic) };
		agent.targets.Add(new FreeTween.TransformPosition(box, Space.World) { end = new Vector3(0, 8, 0) });
		FreeTween.Add(agent);
		Engine.Frame(20);
		Assert.Equal(0, box.position.y);
		Engine.Frame(40);
		Assert.Equal(1, box.position.y, 0.2);
		Engine.Frame(40);
		Assert.Equal(8, box.position.y);
		Assert.Empty(FreeTween.Singleton.activeAgents);
	}

	/// <summary>
	/// J8: each level set on Progression reads back the same at the XP XPForLevel gives, and one XP less reads the level below.
	/// </summary>
	[Fact]
	public void ProgressionLevelAndXPForLevelRoundTrip ()
	{
		for (int level = 1; level <= Progression.LevelMax; level++)
		{
			Progression.Level = level;
			Assert.Equal(level, Progression.Level);
			Assert.Equal(Progression.XPForLevel(level), Progression.XP);
			Progression.XP--;
			Assert.Equal(level - 1, Progression.Level);
		}
		Progression.XP = 0;
	}

	/// <summary>
	/// J28: typed Lornedor events hand their value to typed subscribers, then fire the plain ones.
	/// </summary>
	[Fact]
	public void TypedEventsPassValueThenFirePlain ()
	{
		string log = "";
		Lornedor.Event.Delegate plain = () => log += ";";
		IntEvent i = new IntEvent();
		FloatEvent f = new FloatEvent();
		BoolEvent b = new BoolEvent();
		StringEvent s = new StringEvent();
		i.Subscribe(v => log += v);
		f.Subscribe(v => log += v);
		b.Subscribe(v => log += v);
		s.Subscribe(v => log += v);
		foreach (Lornedor.Event e in new Lornedor.Event[] { i, f, b, s }) e.Subscribe(plain);
		i.Trigger(3);
		f.Trigger(2f);
		b.Trigger(true);
		s.Trigger("go");
		Assert.Equal("3;2;True;go;", log);
	}

	/// <summary>
	/// J28: a SubscribedProperty publishes on every set, or with onlyOnChange only on a change (strings by content).
	/// </summary>
	[Fact]
	public void SubscribedPropertiesPublishOnSetOrOnChange ()
	{
		int calls = 0;
		SubscribedBool flag = new SubscribedBool();
		SubscribedString text = new SubscribedString { onlyOnChange = true };
		flag.subscription.Subscribe(() => calls++);
		text.subscription.Subscribe(() => calls++);
		flag.value = false;
		flag.value = false;
		flag.onlyOnChange = true;
		flag.value = false;
		flag.value = true;
		text.value = "";
		text.value = "ab";
		Assert.Equal(4, calls);
	}

	/// <summary>
	/// J28: an FSM_SubscribedEvent (FSM_ExitEvent) forwards its event to PlayMaker while enabled, and not once disabled.
	/// </summary>
	[Fact]
	public void SubscribedEventForwardsToFsmWhileEnabled ()
	{
		GameObject door = Make("Door", null, typeof(Exit), typeof(PlayMakerFSM), typeof(FSM_ExitEvent));
		PlayMakerFSM fsm = door.GetComponent<PlayMakerFSM>();
		FSM_ExitEvent opened = door.GetComponent<FSM_ExitEvent>();
		opened.eventName = "OPENED";
		fsm.Fsm.AddState("Shut").AddTransition("OPENED", "Open");
		fsm.Fsm.AddState("Open").AddTransition("OPENED", "Shut");
		Engine.Frame();
		door.GetComponent<Exit>().Open();
		Assert.Equal("Open", fsm.Fsm.ActiveStateName);
		opened.enabled = false;
		door.GetComponent<Exit>().Open();
		Assert.Equal("Open", fsm.Fsm.ActiveStateName);
	}

	/// <summary>
	/// J29: with no player, PlayerCheckLoader (once) swaps in its scene; AsyncLoader then adds a level and FSM_Event_AsyncLoader tells the FSM when it ends.
	/// </summary>
	[Fact]
	public void PlayerCheckLoadsSceneThenAsyncLoaderAddsLevelAndTellsFsm ()
	{
		PlayerCheckLoader.TestCount = 0;
		Application.RegisterLevel("Prototype", () => new GameObject("Hub"));
		Application.RegisterLevel("Floor", () => new GameObject("Floor Root"));
		GameObject boot = Make("Boot", null, typeof(PlayerCheckLoader));
		Assert.True(boot == null);
		GameObject hub = GameObject.Find("Hub");
		Assert.NotNull(hub);
		Make("Boot", null, typeof(PlayerCheckLoader));
		Assert.True(hub != null);

		PlayMakerFSM fsm = hub.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Wait").AddTransition("LOADED", "Play");
		fsm.Fsm.AddState("Play");
		Add<FSM_Event_AsyncLoader>(hub, l => { l.type = FSM_Event_AsyncLoader.Type.OnEnd; l.fsm = fsm; l.fsmName = "LOADED"; });
		AsyncLoader.Load("Floor");
		Engine.Frame();
		Assert.Equal("Wait", fsm.Fsm.ActiveStateName);
		Engine.Frame(2);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);
		Assert.NotNull(GameObject.Find("Floor Root"));
		Assert.True(hub != null);
		Assert.Equal(1, AsyncLoader.Progress);
	}

	/// <summary>
	/// J30: DualTrack crossfades toward the secondary track as the listener nears a SecondaryTrackTarget, never below the minimum while it is enabled.
	/// </summary>
	[Fact]
	public void DualTrackCrossfadesByTargetDistance ()
	{
		Make("Listener", null, typeof(AudioListener));
		DualTrack blend = Make("Music", null, typeof(DualTrack)).GetComponent<DualTrack>();
		blend.primaryTrack = Make("Primary", blend.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		blend.secondaryTrack = Make("Secondary", blend.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		GameObject boss = Make("Boss", null, typeof(SecondaryTrackTarget));
		boss.transform.position = new Vector3(0, 0, 10);
		Engine.Frame(2);
		Assert.Equal(0.6335, blend.secondaryTrack.volume, 0.001);
		Assert.Equal(0.0475, blend.primaryTrack.volume, 0.001);
		boss.transform.position = new Vector3(0, 0, 40);
		Engine.Frame(2);
		Assert.Equal(0.14, blend.secondaryTrack.volume, 0.001);
		boss.GetComponent<SecondaryTrackTarget>().enabled = false;
		Engine.Frame(2);
		Assert.Equal(0, blend.secondaryTrack.volume);
		Assert.Equal(0.5, blend.primaryTrack.volume, 0.001);
	}

	/// <summary>
	/// J30: TrackBlender makes its tracks' weights fractions of their total; a TrackTarget's volume falls with listener distance and it is listed under its key only while enabled; each track plays at its weight times its key's target volume.
	/// </summary>
	[Fact]
	public void TrackBlenderWeightsAndTrackTargetVolume ()
	{
		Make("Listener", null, typeof(AudioListener));
		GameObject mix = new GameObject("Mix");
		Track calm = Make("Calm", mix.transform, typeof(Track)).GetComponent<Track>();
		Track fight = Make("Fight", mix.transform, typeof(Track)).GetComponent<Track>();
		fight.weight = 0.6f;
		calm.key = "Calm";
		fight.key = "Fight";
		mix.AddComponent<TrackBlender>();
		Assert.Equal(0.25, calm.weight, 0.0001);
		Assert.Equal(0.75, fight.weight, 0.0001);

		TrackTarget target = Add<TrackTarget>(new GameObject("Arena"), t => t.key = "Fight");
		target.transform.position = new Vector3(0, 0, 10);
		TrackTarget cave = Add<TrackTarget>(new GameObject("Cave"), t => t.key = "Calm");
		cave.transform.position = new Vector3(0, 0, 40);
		Engine.Frame(2);
		Assert.Equal(1 - 84f / 884f, target.volume, 0.001);
		Assert.Equal(0.75 * (1 - 84f / 884f), fight.GetComponent<AudioSource>().volume, 0.001);
		Assert.Equal(0, calm.GetComponent<AudioSource>().volume);
		cave.transform.position = Vector3.zero;
		Engine.Frame(2);
		Assert.Equal(0.25, calm.GetComponent<AudioSource>().volume, 0.001);
		Assert.Contains(target, TrackTarget.TargetsTable["Fight"]);
		target.enabled = false;
		Assert.DoesNotContain(target, TrackTarget.TargetsTable["Fight"]);
	}

	/// <summary>
	/// J30: AudioLoopBehaviour plays while enabled, RandomAudioObject plays once per enable and switches off, RandomSounds plays clips from Resources back to back, CollisionAudio plays on a hit.
	/// </summary>
	[Fact]
	public void AudioObjectsPlayWhenTheyShould ()
	{
		AudioClip clip = AudioClip.Create("Drip", 0.5f);
		AudioSource loop = Make("Loop", null, typeof(AudioSource)).GetComponent<AudioSource>();
		loop.clip = clip;
		loop.loop = true;
		AudioLoopBehaviour looper = loop.gameObject.AddComponent<AudioLoopBehaviour>();
		Assert.True(loop.isPlaying);
		looper.enabled = false;
		Assert.False(loop.isPlaying);

		RandomAudioObject shot = Add<RandomAudioObject>(new GameObject("Shot"), r => r.clips = new[] { clip });
		Assert.True(shot.audio.isPlaying);
		Engine.Frame();
		Assert.False(shot.enabled);

		Resources.Register("Audio/Ambient", clip);
		AudioSource ambient = Make("Ambient", null, typeof(RandomSounds)).GetComponent<AudioSource>();
		Engine.Frame();
		Assert.Same(clip, ambient.clip);
		Engine.Frame(40);
		Assert.True(ambient.isPlaying);

		Make("Floor", null, typeof(BoxCollider));
		GameObject rock = Make("Rock", null, typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource));
		rock.transform.position = new Vector3(0, 1.2f, 0);
		AudioSource thud = Add<CollisionAudio>(rock, c => c.clips = new[] { clip }).audioSource;
		Assert.False(thud.isPlaying);
		Engine.Frame(20);
		Assert.True(thud.isPlaying);
	}

	/// <summary>
	/// J33: DataStore defaults seed the store on Awake: a repeated name shares one entry, and a name the other type holds stays with the first.
	/// </summary>
	[Fact]
	public void DataStoreDefaultsSeedSharedEntries ()
	{
		GameObject prefab = GameObject.CreatePrefab("Chest");
		DataStore store = prefab.AddComponent<DataStore>();
		store.defaults.Add(new DataStore.DefaultValue(DataStore.DefaultValue.Type.Float) { reference = "hp", floatValue = 5 });
		store.defaults.Add(new DataStore.DefaultValue(DataStore.DefaultValue.Type.Float) { reference = "hp", floatValue = 7 });
		store.defaults.Add(new DataStore.DefaultValue(DataStore.DefaultValue.Type.Integer) { reference = "gold", intValue = 3 });
		store.defaults.Add(new DataStore.DefaultValue(DataStore.DefaultValue.Type.Integer) { reference = "hp", intValue = 9 });
		GameObject chest = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Assert.Equal(7, NamedFloat.Find("hp", chest).Value);
		Assert.Equal(3, NamedInteger.Find("gold", chest).Value);
		NamedInteger.Find("hp", chest).Value = 1;
		Assert.Equal(0, NamedInteger.Find("hp", chest).Value);
		Assert.Equal(2, chest.GetComponent<DataStore>().dataList.Count);
	}
}
