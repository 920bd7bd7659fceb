/*
 * Tests of the combat code: damage passed through child Hitboxes into Health, pooled gore effects,
 * ragdolls and gibs, damage casters and zones, floating damage numbers, pooled projectiles, enemy
 * spawning, and the PlayMaker actions that drive health and actors. Helpers build prefabs and
 * switched-off body parts. Add sets a component's fields while its object is inactive, so they are
 * in place when its start-up runs. Tests that fill static registries (CachedGore, Enemies, the
 * Active lists) reset them first or restore them in finally blocks, because that state outlives a
 * single test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using D2;
using D2.Actors;
using D2.Gibs;
using D2.Gore;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Lornedor.Caches;
using Lornedor.Ragdolls;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// J7 / J8: damage through a child Hitbox lowers Health, death fires once and its xp reaches Progression.
	/// </summary>
	[Fact]
	public void HitboxDamageKillsOnceAndAwardsXP ()
	{
		GameObject enemy = new GameObject("Enemy");
		GameObject hitbox = Make("Hitbox", enemy.transform, typeof(BoxCollider), typeof(Hitbox));
		Health health = enemy.AddComponent<Health>();
		// Starting at 5, the first hit of 2 leaves 3. The hit of 10 stops at 0 rather than -7, and
		// the later hit of 1 on the dead enemy fires no second death.
		health.starting = 5;
		health.xp = 3;
		// Progression.XP is static and may already hold points from other tests, so the check is
		// relative to this snapshot.
		int deaths = 0, xp = Progression.XP;
		health.event_Death.Subscribe(() => deaths++);

		new Damage { amount = 2 }.ApplyTo(hitbox.GetComponent<Collider>());
		Assert.Equal(3, health.current);
		new Damage { amount = 10 }.ApplyTo(hitbox.GetComponent<Collider>());
		// The last hit goes through the GameObject overload of ApplyTo rather than the Collider
		// one.
		new Damage { amount = 1 }.ApplyTo(hitbox);
		Assert.Equal(0, health.current);
		Assert.Equal(1, deaths);
		Assert.Equal(xp + 3, Progression.XP);
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		// Equality within a vector distance of 0.001, so rounding in the physics or rotation maths
		// does not fail an assertion.
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	/// <summary>
	/// A gore prefab whose particle system sits on a child, as the pooled gore objects need.
	/// </summary>
	static T Gore<T> (Action<T, ParticleSystem> link, float life = 5) where T : GoreObject
	{
		// The prefab is named after the gore type. Its particle system is put on a child object.
		GameObject prefab = GameObject.CreatePrefab(typeof(T).Name);
		ParticleSystem ps = Make("Particles", prefab.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ps.loop = false;
		// Duration and particle lifetime each take half of life, so an effect emits for life/2 and
		// its last particles die at about life. With the default of 5 that is 2.5 + 2.5.
		ps.duration = ps.startLifetime = life / 2;
		T gore = prefab.AddComponent<T>();
		// The caller wires the gore component to its particle system here and can change settings,
		// such as turning looping on.
		link(gore, ps);
		return gore;
	}

	/// <summary>
	/// J10: a Fountain pooled through AssetCache waits disabled and hidden; FountainDeployment brings it out shown and playing at its spot, and pools it again.
	/// </summary>
	[Fact]
	public void PooledFountainWaitsDisabledUntilDeployed ()
	{
		Fountain prefab = Gore<Fountain>((f, ps) => { f.ParticleSystem = ps; ps.loop = true; });
		// Retrieving and returning once leaves exactly one pooled instance, and the assertion
		// below checks that everything on it is off and silent.
		Fountain pooled = (Fountain)prefab.Retrieve();
		ParticleSystem ps = pooled.ParticleSystem;
		pooled.Return();
		Assert.False(pooled.enabled || ps.gameObject.activeSelf || ps.renderer.enabled || ps.IsAlive());

		GameObject spot = new GameObject("Spot");
		// The spot is inactive while FountainDeployment is added and positioned, so the deployment
		// starts up only after its prefabs and place are set.
		spot.SetActive(false);
		spot.AddComponent<FountainDeployment>().prefabs = new[] { prefab };
		spot.transform.position = new Vector3(2, 0, 3);
		spot.SetActive(true);
		Engine.Frame();
		// The same pooled instance is brought out, so deployment reuses the pool rather than
		// creating a new fountain.
		Assert.True(pooled.enabled && ps.gameObject.activeSelf && ps.isPlaying && ps.renderer.enabled && ps.enableEmission);
		Assert.Equal(spot.transform.position, pooled.transform.position);

		// Deactivating the spot puts the fountain back in the pool: disabled, with no live
		// particles.
		spot.SetActive(false);
		Assert.False(pooled.enabled);
		Assert.False(ps.IsAlive());
	}

	/// <summary>
	/// Adds a component whose fields are set before its Awake, as a scene or prefab has them.
	/// </summary>
	static T Add<T> (GameObject go, Action<T> set) where T : Component
	{
		// The object is deactivated so the new component's start-up waits until after set has
		// filled its fields. The original active state is then put back. An object that was
		// already inactive stays inactive, and the start-up waits too.
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(active);
		return c;
	}

	/// <summary>
	/// J8: a player hit flashes the DamageOverlay and lowers the HealthMeter; death pushes the PlayerCamera death camera along the damage direction.
	/// </summary>
	[Fact]
	public void PlayerDeathPushesDeathCameraAlongDamage ()
	{
		GameObject player = new GameObject("Player");
		GameObject body = Make("Body", player.transform, typeof(BoxCollider), typeof(Hitbox));
		// Four hit points, so each point of damage is a quarter of the HealthMeter: one hit leaves
		// 3/4 = 0.75.
		Health health = Add<Health>(player, h => { h.isPlayer = h.notifiesOverlay = true; h.starting = 4; });
		GameObject head = Make("Head", player.transform, typeof(SphereCollider), typeof(Rigidbody));
		head.transform.localPosition = Vector3.up;
		PlayerCamera cam = head.AddComponent<PlayerCamera>();
		// The death camera is switched on only by this death subscription. Until the killing hit,
		// cam must stay disabled.
		health.event_Death.Subscribe(() => cam.enabled = true);
		UIWidget flash = Make("Flash", null, typeof(UIWidget)).GetComponent<UIWidget>();
		Add<DamageOverlay>(flash.gameObject, o => o.colorEnd = Color.clear);
		UIFilledSprite bar = Make("Bar", null, typeof(UIFilledSprite)).GetComponent<UIFilledSprite>();
		Add<HealthMeter>(bar.gameObject, m => m.sprite = bar);

		// impact minus origin is (3, 0, 4). After the killing hit the camera's rigidbody velocity
		// is expected to equal exactly that vector.
		Damage hit = new Damage { amount = 1, origin = new Vector3(-3, 0, -4), impact = Vector3.zero };
		hit.ApplyTo(body.GetComponent<Collider>());
		Engine.Frame();
		Assert.Equal(0.75f, bar.fillAmount);
		Assert.True(flash.GetComponent<DamageOverlay>().enabled);
		Assert.Equal(1, flash.color.a, 1);
		// After 170 frames the overlay has faded its flash to alpha 0 and disabled itself. The
		// player is still alive, so the head remains parented.
		Engine.Frame(170);
		Assert.False(flash.GetComponent<DamageOverlay>().enabled);
		Assert.Equal(0, flash.color.a);
		Assert.False(cam.enabled);
		Assert.Same(player.transform, head.transform.parent);

		// Five damage against the 3 that remain kills the player. The head is detached from the
		// body and its rigidbody released from kinematic.
		hit.amount = 5;
		hit.ApplyTo(body.GetComponent<Collider>());
		Assert.Null(head.transform.parent);
		Assert.False(cam.Rigidbody.isKinematic);
		Near(new Vector3(3, 0, 4), cam.Rigidbody.velocity);
		Engine.Frame();
		Assert.Equal(0, bar.fillAmount);
		// One frame of physics carries the head into +x and +z, along the push.
		Assert.True(head.transform.position.x > 0 && head.transform.position.z > 0);
	}

	/// <summary>
	/// A body part of a prefab: a solid box with a kinematic rigidbody and the given switched-off part component.
	/// </summary>
	static T Part<T> (string name, Transform parent, Vector3 at) where T : Behaviour
	{
		// Each part starts frozen: a kinematic body, a disabled collider and a disabled part
		// component. Enabling the manager has to undo all three.
		GameObject go = Make(name, parent, typeof(BoxCollider), typeof(Rigidbody));
		go.transform.localPosition = at;
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.GetComponent<Collider>().enabled = false;
		T part = go.AddComponent<T>();
		part.enabled = false;
		return part;
	}

	/// <summary>
	/// J10: a ManagedRagdoll frees and throws its joints by their force weights, freezes them when disabled, and ManagedRagdollRestore restores its saved pose.
	/// </summary>
	[Fact]
	public void ManagedRagdollFallsAndRestoresSavedPose ()
	{
		GameObject prefab = GameObject.CreatePrefab("Corpse");
		prefab.AddComponent<ManagedRagdoll>().enabled = false;
		ManagedJoint hips = Part<ManagedJoint>("Hips", prefab.transform, Vector3.up);
		ManagedJoint spine = Part<ManagedJoint>("Spine", hips.transform, Vector3.up);
		// The spine gets half the force weight of the hips, so it is thrown at half the speed (5
		// against 10).
		spine.forceWeight = 0.5f;
		spine.gameObject.AddComponent<CharacterJoint>().connectedBody = hips.GetComponent<Rigidbody>();
		prefab.AddComponent<ManagedRagdollRestore>();
		// The instance is turned 90° about y, so its local back points along -x. That is the
		// direction both joints are thrown in.
		GameObject corpse = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.Euler(0, 90, 0));
		ManagedRagdoll ragdoll = corpse.GetComponent<ManagedRagdoll>();
		// The joints are read back from the instance, because hips and spine still refer to the
		// prefab's parts.
		hips = ragdoll.joints[0];
		spine = ragdoll.joints[1];
		Engine.Frame();

		ragdoll.enabled = true;
		Near(new Vector3(-10, 0, 0), hips.Rigidbody.velocity);
		Near(new Vector3(-5, 0, 0), spine.Rigidbody.velocity);
		Assert.True(spine.collider.enabled && !spine.Rigidbody.isKinematic);
		// Releasing keeps the CharacterJoint linked to the hips body; only disabling the ragdoll
		// clears that link.
		Assert.Same(hips.Rigidbody, spine.GetComponent<CharacterJoint>().connectedBody);
		Engine.Frame(20);
		Assert.True(hips.transform.position.x < -2 && hips.transform.position.y < 1);

		ragdoll.enabled = false;
		Assert.True(spine.Rigidbody.isKinematic && !spine.collider.enabled);
		Assert.Null(spine.GetComponent<CharacterJoint>().connectedBody);
		// The hips sit 1 above the corpse, and the spine sits 1 above the hips. With the corpse at
		// the origin and turned only about y, the restored spine is at world (0, 2, 0).
		corpse.GetComponent<ManagedRagdollRestore>().enabled = true;
		Engine.Frame();
		Near(Vector3.up, hips.transform.localPosition);
		Near(new Vector3(0, 2, 0), spine.transform.position);
	}

	/// <summary>
	/// J10: a GibManager throws releaseCount gibs toward their parent's centre, deploying their fountains, freezes and requeues them; GibsRestore puts them back.
	/// </summary>
	[Fact]
	public void GibManagerReleasesGibsThatGibsRestorePutsBack ()
	{
		Fountain fountain = Gore<Fountain>((f, ps) => f.ParticleSystem = ps);
		GameObject prefab = GameObject.CreatePrefab("Enemy");
		prefab.AddComponent<GibManager>().enabled = false;
		GameObject mesh = Make("Mesh", prefab.transform);
		// The mesh sits 1 above the root, and its centre (0, 1, 0) is the point the released gibs
		// are thrown toward.
		mesh.transform.localPosition = Vector3.up;
		Make("Wound", mesh.transform).AddComponent<FountainDeployment>().prefabs = new[] { fountain };
		// The wound's deployment starts disabled, so any fountain found later must have been
		// deployed by the release.
		mesh.GetComponentInChildren<FountainDeployment>().enabled = false;
		Part<Gib>("GibA", mesh.transform, Vector3.right);
		Part<Gib>("GibB", mesh.transform, Vector3.forward);
		prefab.AddComponent<GibsRestore>();
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(prefab);
		GibManager manager = enemy.GetComponent<GibManager>();
		Engine.Frame();

		manager.releaseCount = 1;
		manager.enabled = true;
		// With releaseCount 1, exactly one of the two gibs is freed. It is moved under the enemy
		// root and thrown at speed 5 toward the mesh centre: for example, from (1, 1, 0) the
		// velocity is (-5, 0, 0).
		Gib gib = manager.gibs.Single(g => g.enabled);
		Assert.Same(enemy.transform, gib.transform.parent);
		Near((Vector3.up - gib.transform.position).normalized * 5, gib.Rigidbody.velocity);
		Assert.True(gib.collider.enabled);
		Engine.Frame(10);
		// Exactly one fountain is enabled, placed at the wound, so the release set off the wound's
		// FountainDeployment.
		Fountain spray = UnityEngine.Object.FindObjectsOfType<Fountain>().Single(f => f.enabled);
		Near(enemy.GetComponentInChildren<FountainDeployment>().transform.position, spray.transform.position);

		manager.enabled = false;
		Assert.True(gib.Rigidbody.isKinematic && !gib.collider.enabled && !gib.enabled);
		// GibsRestore moves the gib back under Mesh. Both gibs started 1 unit from it, so its
		// local position has squared length 1.
		enemy.GetComponent<GibsRestore>().enabled = true;
		Engine.Frame();
		Assert.Same(enemy.transform.Find("Mesh"), gib.transform.parent);
		Assert.Equal(1, gib.transform.localPosition.sqrMagnitude, 3);
		// A releaseCount of 5 is larger than the two gibs present. Every gib is simply freed.
		manager.releaseCount = 5;
		manager.enabled = true;
		Assert.All(manager.gibs, g => Assert.True(g.enabled));
	}

	static T[] Shown<T> () where T : Behaviour
	{
		// Counts as shown only instances whose component is enabled; pooled ones wait disabled.
		return UnityEngine.Object.FindObjectsOfType<T>().Where(g => g.enabled).ToArray();
	}

	/// <summary>
	/// J10 / J7: DamageSparker and DamageSquirter (via CachedGore) show pooled gore at the impact facing the origin until it dies; PuddleCollider lays max puddles on the ground, the one past the
	/// pool's two as well.
	/// </summary>
	[Fact]
	public void HitsAndFallsSpawnPooledGore ()
	{
		Spark spark = Gore<Spark>((g, ps) => g.ParticleSystem = ps, 0.5f);
		// Puddles live for 100, so they last through the whole test. Their pool holds 2.
		Puddle puddle = Gore<Puddle>((g, ps) => g.ParticleSystem = ps, 100);
		puddle.cachedCount = 2;
		// CachedGore's static registry is replaced with the squirt and the puddle, each filed
		// under its type. The finally block empties it again, because it is shared by every test.
		CachedGore.Available = new GoreObject[] { Gore<Squirt>((g, ps) => g.ParticleSystem = ps, 0.5f), puddle };
		CachedGore.TypesTable.Clear();
		foreach (GoreObject g in CachedGore.Available) CachedGore.TypesTable[g.type] = new List<GoreObject> { g };
		try
		{
			GameObject wall = Make("Wall", null, typeof(BoxCollider), typeof(DamageSparker), typeof(DamageSquirter));
			wall.GetComponent<DamageSparker>().prefabs = new[] { spark };
			// The impact at (0, 0, -0.5) lies on the wall's near face. The origin is in front of
			// it at z = -5, so gore facing the origin points along (0, 0, -1).
			Damage hit = new Damage { origin = new Vector3(0, 0, -5), impact = new Vector3(0, 0, -0.5f) };
			hit.ApplyTo(wall);
			Engine.Frame();
			GoreObject[] shown = Shown<GoreObject>();
			ParticleSystem[] systems = shown.Select(g => g.GetComponentInChildren<ParticleSystem>()).ToArray();
			// Two pieces are shown, the spark and the squirt. Both use half-second lives, so 40
			// frames later both are gone.
			Assert.Equal(2, shown.Length);
			foreach (GoreObject g in shown)
			{
				Near(hit.impact, g.transform.position);
				Near(Vector3.back, g.transform.forward);
			}
			Assert.All(systems, ps => Assert.True(ps.isPlaying && ps.enableEmission && ps.renderer.enabled));
			Engine.Frame(40);
			Assert.Empty(Shown<GoreObject>());
			Assert.All(systems, ps => Assert.False(ps.gameObject.activeSelf));
			hit.ApplyTo(wall);
			// A second hit shows the very same objects, in the same order, so both effects came
			// back from their pools.
			Assert.Equal(shown, Shown<GoreObject>());

			GameObject ground = Make("Ground", null, typeof(BoxCollider));
			// A box 2 high centred at y = -1 has its top at y = 0, the height every puddle is
			// expected at.
			ground.transform.position = Vector3.down;
			ground.transform.localScale = new Vector3(20, 2, 20);
			GameObject gib = Make("Gib", null, typeof(BoxCollider), typeof(Rigidbody), typeof(PuddleCollider));
			gib.layer = 8;
			// Four drops are made at x = 0 to 3, but max is 3. Only x = 0, 1 and 2 get puddles.
			// The third goes past the pool's two and is created anyway.
			gib.GetComponent<PuddleCollider>().max = 3;
			for (int i = 0; i < 4; i++)
			{
				gib.transform.position = new Vector3(i, 1, 3);
				Engine.Frame(30);
			}
			Assert.Equal(new[] { Vector3.forward * 3, new Vector3(1, 0, 3), new Vector3(2, 0, 3) }, Shown<Puddle>().Select(p => p.transform.position).OrderBy(p => p.x));
		}
		finally
		{
			CachedGore.TypesTable.Clear();
			CachedGore.Available = new GoreObject[0];
		}
	}

	/// <summary>
	/// An enemy with Health (5 hit points) fed by a child Hitbox box.
	/// </summary>
	static Health Target (Vector3 at)
	{
		GameObject enemy = new GameObject("Enemy");
		Make("Hitbox", enemy.transform, typeof(BoxCollider), typeof(Hitbox));
		enemy.transform.position = at;
		// The new Health keeps its default starting value; the tests below expect 5.
		return enemy.AddComponent<Health>();
	}

	/// <summary>
	/// J7: a DamageCaster hits the first hitbox its sphere cast reaches, a DamageZone every hitbox in reach (and pushes a player via DamageForce), each once.
	/// </summary>
	[Fact]
	public void CasterAndZoneDamageWhatTheyReachOnce ()
	{
		DamageCaster caster = new GameObject("Caster").AddComponent<DamageCaster>();
		caster.transform.position = new Vector3(0, 0, -4);
		// Equal ends of the range make every hit exactly 2.
		caster.damageRange = new Vector2(2, 2);
		Engine.Frame();
		Assert.True(caster.enabled);
		// The targets appear only after the caster's first frame. It hits a (5 to 3) and not the
		// target behind it, then disables itself and records its own position as the damage
		// origin.
		Health a = Target(Vector3.zero), behind = Target(Vector3.forward * 2);
		Engine.Frame(2);
		Assert.False(caster.enabled);
		Assert.Equal(3, a.current);
		Assert.Equal(5, behind.current);
		Assert.Equal(caster.transform.position, a.hitboxes[0].damage.origin);

		GameObject zoneObject = Make("Zone", null, typeof(SphereCollider));
		zoneObject.layer = 8;
		zoneObject.transform.position = new Vector3(10, 0, 0);
		// A sphere of radius 2 at x = 10 reaches b (1 away) and c (exactly 2 away), but not far (3
		// away). With a damage range of 1, that gives 4, 4 and 5.
		zoneObject.GetComponent<SphereCollider>().radius = 2;
		DamageZone zone = zoneObject.AddComponent<DamageZone>();
		zone.damageRange = Vector2.one;
		Health b = Target(new Vector3(11, 0, 0)), c = Target(new Vector3(10, 0, -2)), far = Target(new Vector3(13, 0, 0));
		GameObject player = Make("Player", null, typeof(CharacterController), typeof(eFPS_Control), typeof(eFPS_ControlAssignment), typeof(eFPS_VirtualInput), typeof(DamageForce));
		player.transform.position = new Vector3(8.5f, -1, 0);
		Add<eFPS_Controller>(player, p => p.properties = ScriptableObject.CreateInstance<eFPS_ControllerProperties>());
		// This frame shows that the zone has hurt nothing and pushed nothing before it is enabled.
		Engine.Frame();
		Assert.Equal(5, b.current);
		Assert.Equal(8.5f, player.transform.position.x);
		zone.enabled = true;
		Engine.Frame(2);
		Assert.False(zone.enabled);
		Assert.Equal(new[] { 4f, 4f, 5f }, new[] { b.current, c.current, far.current });
		Near(new Vector3(10.5f, 0, 0), b.hitboxes[0].damage.impact);
		// The player stood at x = 8.5, 1.5 from the zone centre. DamageForce has pushed it away
		// from the zone, below x = 6.
		Assert.True(player.transform.position.x < 6);
	}

	/// <summary>
	/// J9: a monitor disables itself while no camera is tagged main; a DamageParticleEmitter hit floats a rounded-up fading number on the
	/// UI plane; labels left over go back to the monitor's pool and are reused.
	/// </summary>
	[Fact]
	public void DamageNumbersFloatFadeAndReuseLabels ()
	{
		// Particle.Active is static and is cleared so labels from earlier tests do not count.
		DamageParticleMonitor.Particle.Active.Clear();
		GameObject eye = Make("Eye", null, typeof(Camera));
		GameObject ui = new GameObject("UI Root");
		Make("UI Camera", ui.transform, typeof(Camera), typeof(UICamera)).GetComponent<Camera>().orthographic = true;
		GameObject number = GameObject.CreatePrefab("Number");
		number.AddComponent<UILabel>();
		DamageParticle prefab = number.AddComponent<DamageParticle>();
		// No camera carries the MainCamera tag yet, so this monitor switches itself off.
		Assert.False(Add<DamageParticleMonitor>(Make("Unseen", ui.transform), m => m.prefab = prefab).enabled);
		eye.tag = "MainCamera";
		GameObject numbers = Make("Numbers", ui.transform);
		numbers.transform.position = new Vector3(0, 0, 5);
		// An alive time of exactly 1 for every number. The "Numbers" object sits at z = 5, which
		// is the UI plane the labels must stay on.
		Add<DamageParticleMonitor>(numbers, m => { m.prefab = prefab; m.aliveTimeRange = Vector2.one; });
		GameObject crate = Make("Crate", null, typeof(BoxCollider), typeof(DamageParticleEmitter));
		crate.transform.position = Vector3.forward * 10;
		// 1.2 damage is shown rounded up, as "2".
		Damage hit = new Damage { amount = 1.2f, impact = new Vector3(0, 0, 9.5f) };

		hit.ApplyTo(crate);
		Engine.Frame(10);
		UILabel first = numbers.GetComponentInChildren<UILabel>();
		Assert.Equal("2", first.text);
		// Ten frames in, the label is rising, partly faded, and still at full scale.
		Assert.InRange(first.color.a, 0.8f, 0.9f);
		Assert.True(first.transform.position.y > 0);
		Assert.Equal(5, first.transform.position.z);
		Assert.InRange(first.transform.localScale.x, 0.99f, 1);
		Engine.Frame(20);
		new Damage { amount = 3, impact = hit.impact }.ApplyTo(crate);
		Engine.Frame(40);
		// By now the first label has ended and only "3" is shown. The child count of 2 shows the
		// ended label stayed under the monitor, waiting in its pool.
		Assert.Equal(new[] { "3" }, numbers.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal(2, numbers.transform.childCount);
		Engine.Frame(30);
		hit.ApplyTo(crate);
		hit.ApplyTo(crate);
		Engine.Frame();
		// Two hits need two labels, and both pooled labels are reused: the child count stays at 2.
		Assert.Equal(2, numbers.GetComponentsInChildren<UILabel>().Length);
		Assert.Equal(2, numbers.transform.childCount);
	}

	/// <summary>
	/// J11: ProjectileSpawner fires a pooled Projectile from origin along vector, parented for a unit, that damages and pools; Tracer resets, MuzzleFlash fades.
	/// </summary>
	[Fact]
	public void SpawnerFiresPooledProjectileThatDamagesAndReturns ()
	{
		GameObject prefab = GameObject.CreatePrefab("Bullet");
		prefab.AddComponent<Tracer>().tail = Make("Tail", prefab.transform).transform;
		Projectile bullet = prefab.AddComponent<Projectile>();
		GameObject gunner = new GameObject("Gunner", typeof(ProjectileParent));
		GameObject muzzle = Make("Muzzle", gunner.transform, typeof(ProjectileOrigin), typeof(ProjectileVector));
		muzzle.transform.localPosition = Vector3.up;
		GameObject flash = Make("Flash", muzzle.transform, typeof(MeshRenderer));
		// The MuzzleFlash fades this material's _TintColor alpha, checked at 1, then about 0.5,
		// then 0.
		flash.GetComponent<Renderer>().sharedMaterial = new Material();
		MuzzleFlash muzzleFlash = Add<MuzzleFlash>(flash, f => f.m_renderer = flash.GetComponent<Renderer>());
		// Fields are set before start-up with the spawner off. Zero variation and a damage preset
		// of (2, 2) make each shot do exactly 2.
		ProjectileSpawner spawner = Add<ProjectileSpawner>(gunner, s => { s.enabled = false; s.projectile = bullet; s.variation = Vector2.zero; s.damagePreset = Vector2.one * 2; });
		Health target = Target(new Vector3(1, 1, 4));

		spawner.enabled = true;
		muzzleFlash.enabled = true;
		// Enabling the spawner fires at once. Exactly one projectile is live, parented under the
		// gunner because of its ProjectileParent.
		Projectile shot = UnityEngine.Object.FindObjectsOfType<Projectile>().Single(p => p.enabled);
		Assert.Same(gunner.transform, shot.transform.parent);
		Assert.Equal(1, muzzleFlash.material.GetColor("_TintColor").a);
		Engine.Frame(3);
		Assert.InRange(muzzleFlash.material.GetColor("_TintColor").a, 0.4f, 0.6f);
		// The gunner is moved while the shot is still its child, and back again after the shot is
		// released, so the shot's path does not depend on where the gunner stands.
		gunner.transform.position = Vector3.right;
		Engine.Frame(5);
		Assert.False(spawner.enabled || muzzleFlash.enabled);
		Assert.Equal(0, muzzleFlash.material.GetColor("_TintColor").a);
		Engine.Frame(3);
		Assert.Null(shot.transform.parent);
		gunner.transform.position = Vector3.zero;
		Engine.Frame(20);
		Assert.Equal(3, target.current);
		// The hit's origin is the muzzle's world position when it fired: 1 above the gunner at the
		// origin.
		Assert.Equal(Vector3.up, target.hitboxes[0].damage.origin);
		Assert.False(shot.enabled);

		// Firing again reuses the same pooled projectile, and its Tracer has shrunk the tail back
		// to about zero length.
		spawner.enabled = true;
		Engine.Frame();
		Assert.True(shot.enabled);
		Assert.InRange(shot.transform.Find("Tail").localScale.z, 0, 0.1f);
	}

	/// <summary>
	/// A pooled enemy prefab (Enemy, Health with a hitbox, CachedObject) as the only one of Enemies, precached.
	/// (Enemies loads Resources "Enemies" once per run, so tests set its list.)
	/// </summary>
	static GameObject Grunt ()
	{
		// Both Active lists are static and are cleared so the counts here start from zero.
		Enemy.Active.Clear();
		Player.Active.Clear();
		GameObject prefab = GameObject.CreatePrefab("Grunt");
		Make("Hitbox", prefab.transform, typeof(BoxCollider), typeof(Hitbox));
		prefab.AddComponent<Enemy>();
		prefab.AddComponent<Health>();
		prefab.AddComponent<CachedObject>();
		// Precache fills the pool from this one-entry list. The callers restore an empty list in
		// finally.
		Enemies.Available = new[] { prefab.GetComponent<Enemy>() };
		Enemies.Precache();
		return prefab;
	}

	/// <summary>
	/// J12: an EnemySpawn places a pooled enemy of Enemies at its spot, in Enemy.Active while out; a dead one pooled comes back at full health, upright.
	/// </summary>
	[Fact]
	public void EnemySpawnPlacesPooledEnemiesCountedWhileOut ()
	{
		try
		{
			Grunt();
			Assert.Empty(Enemy.Active);
			EnemySpawn spawn = new GameObject("Spawn").AddComponent<EnemySpawn>();
			spawn.transform.position = new Vector3(5, 0, 5);
			spawn.transform.rotation = Quaternion.Euler(0, 30, 0);
			Engine.Frame(2);
			// After two frames the spawn has placed exactly one enemy at its position and facing,
			// and switched itself off.
			Enemy grunt = Assert.Single(Enemy.Active);
			Assert.False(spawn.enabled);
			Assert.Equal(spawn.transform.position, grunt.transform.position);
			Near(spawn.transform.forward, grunt.transform.forward);

			Health health = grunt.GetComponent<Health>();
			new Damage { amount = 9 }.ApplyTo(grunt.GetComponentInChildren<Hitbox>());
			Assert.Equal(0, health.current);
			// The grunt is killed and then returned to its pool, which takes it out of
			// Enemy.Active.
			grunt.GetComponent<CachedObject>().Return();
			Assert.Empty(Enemy.Active);
			spawn.randomRotation = true;
			spawn.enabled = true;
			Engine.Frame();
			Assert.Same(grunt, Assert.Single(Enemy.Active));
			Assert.Equal(5, health.current);
			// The pooled instance comes back with full health (5) and upright even with
			// randomRotation on.
			Near(Vector3.up, grunt.transform.up);
		}
		finally
		{
			Enemies.Available = new Enemy[0];
		}
	}

	static FsmOwnerDefault Target (GameObject go)
	{
		// Points an action at a fixed GameObject.
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = go };
	}

	static FsmOwnerDefault Target (FsmGameObject variable)
	{
		// Points an action at whatever object the variable holds when the action runs, so a state
		// can use an object an earlier state stored.
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = variable };
	}

	/// <summary>
	/// J36: in a PlayMakerFSM, ApplyDamage hits a hitbox, Get/SetHealthCurrent and Get/SetHealthStarting read and write Health, SetGibCount sets the gib release.
	/// </summary>
	[Fact]
	public void FsmHealthActionsDamageReadAndSetHealth ()
	{
		Health health = Target(Vector3.zero);
		GameObject gibs = new GameObject("Gibs", typeof(GibManager));
		int deaths = 0;
		health.event_Death.Subscribe(() => deaths++);
		FsmFloat afterHit = new FsmFloat(), starting = new FsmFloat(), afterSet = new FsmFloat(), watch = new FsmFloat();
		PlayMakerFSM fsm = health.gameObject.AddComponent<PlayMakerFSM>();
		// Two damage from behind leaves 3, the value the next action reads.
		fsm.Fsm.AddState("Hit", new ApplyDamage { gameObject = Target(health.hitboxes[0].gameObject), origin = Vector3.back, impact = Vector3.zero, hp = 2 },
			new GetHealthCurrent { health = afterHit }).AddTransition("FINISHED", "Set");
		// Setting current to 0 kills the enemy, which fires the single death counted below. The
		// starting value of 8 is what Health returns to afterwards.
		fsm.Fsm.AddState("Set", new SetHealthStarting { health = 8 }, new SetHealthCurrent { health = 0 }, new GetHealthStarting { health = starting },
			new GetHealthCurrent { health = afterSet }, new SetGibCount { gameObject = Target(gibs), releaseAmount = 2 }).AddTransition("FINISHED", "Watch");
		fsm.Fsm.AddState("Watch", new GetHealthCurrent { health = watch, everyFrame = true });
		Engine.Frame();
		Assert.Equal(new[] { 3f, 8, 0 }, new[] { afterHit.Value, starting.Value, afterSet.Value });
		Assert.Equal(Vector3.back, health.hitboxes[0].damage.origin);
		Assert.Equal(1, deaths);
		Assert.Equal(2, gibs.GetComponent<GibManager>().releaseCount);
		// Disabling and re-enabling Health restores current to the starting value 8. The
		// every-frame GetHealthCurrent sees that on the next frame.
		health.enabled = false;
		health.enabled = true;
		Engine.Frame();
		Assert.Equal(8, watch.Value);
	}

	/// <summary>
	/// J36: in a PlayMakerFSM, enemies are picked, spawned, counted and pooled again, GetClosestPlayer finds the near player (every frame if asked),
	/// SpawnCachedObject reuses the pooled one.
	/// </summary>
	[Fact]
	public void FsmActorActionsSpawnCountAndReturnEnemies ()
	{
		try
		{
			GameObject prefab = Grunt();
			Player far = new GameObject("Far").AddComponent<Player>();
			far.transform.position = Vector3.forward * 50;
			Player player = new GameObject("Player").AddComponent<Player>();
			player.transform.position = Vector3.right * 2;
			FsmGameObject config = new FsmGameObject(), spawned = new FsmGameObject(), closest = new FsmGameObject(), again = new FsmGameObject();
			FsmInt outCount = new FsmInt(), backCount = new FsmInt();
			PlayMakerFSM fsm = new GameObject("Director").AddComponent<PlayMakerFSM>();
			// Enemies holds only this prefab, so the random pick must be it. SpawnEnemy then makes
			// a distinct instance, the count is 1, and the player 2 away is closer than the one 50
			// away.
			fsm.Fsm.AddState("Spawn", new GetRandomEnemyPrefab { gameObject = config }, new SpawnEnemy { configuration = config, gameObjectVar = spawned },
				new GetEnemyCount { countVar = outCount }, new GetClosestPlayer { targetGameObject = closest }).AddTransition("FINISHED", "Return");
			fsm.Fsm.AddState("Return", new ReturnCachedObject { gameObject = Target(spawned) }, new GetEnemyCount { countVar = backCount })
				.AddTransition("FINISHED", "Again");
			// Spawning from the same prefab gets back the instance returned a state earlier, so
			// only one enemy is ever active.
			fsm.Fsm.AddState("Again", new SpawnCachedObject { gameObject = Target(config), gameObjectVar = again },
				new GetClosestPlayer { targetGameObject = closest, everyFrame = true });
			Engine.Frame();
			Assert.Same(prefab, config.Value);
			Assert.NotSame(prefab, spawned.Value);
			Assert.Equal(new[] { 1, 0 }, new[] { outCount.Value, backCount.Value });
			Assert.Same(player.gameObject, closest.Value);
			Assert.Same(spawned.Value, again.Value);
			Assert.Same(again.Value.GetComponent<Enemy>(), Assert.Single(Enemy.Active));
			// far moves to 1 away, closer than player at 2, and the every-frame GetClosestPlayer
			// picks it up on the next frame.
			far.transform.position = Vector3.left;
			Engine.Frame();
			Assert.Same(far.gameObject, closest.Value);
		}
		finally
		{
			Enemies.Available = new Enemy[0];
		}
	}

	/// <summary>
	/// J8: ExperienceMeter fills from a level's XP threshold to the next; HealthMeter is empty without a player.
	/// </summary>
	[Fact]
	public void ExperienceMeterFillsFromLevelToNext ()
	{
		UIFilledSprite xpBar = Make("XP", null, typeof(UIFilledSprite)).GetComponent<UIFilledSprite>();
		Add<ExperienceMeter>(xpBar.gameObject, m => m.sprite = xpBar);
		UIFilledSprite hpBar = Make("HP", null, typeof(UIFilledSprite)).GetComponent<UIFilledSprite>();
		// The bar is filled beforehand, so a 0 afterwards shows HealthMeter actively emptied it
		// when there was no player.
		hpBar.fillAmount = 1;
		Add<HealthMeter>(hpBar.gameObject, m => m.sprite = hpBar);
		Progression.Level = 3;
		Engine.Frame();
		Assert.Equal(0, xpBar.fillAmount);
		Assert.Equal(0, hpBar.fillAmount);
		// XP halfway between the thresholds of levels 3 and 4 fills the bar to 0.5. This fits a
		// fill of (XP - XPForLevel(3)) / (XPForLevel(4) - XPForLevel(3)).
		Progression.XP = (Progression.XPForLevel(3) + Progression.XPForLevel(4)) / 2;
		Engine.Frame();
		Assert.Equal(0.5f, xpBar.fillAmount, 2);
	}
}
