using System;
using System.Globalization;
using System.Linq;
using D2;
using D2.Actors;
using HutongGames.PlayMaker.Actions;
using Lornedor.Caches;
using UnityEngine;
using Blueprints = D2.Inventory.Blueprinting;
using Items = D2.Inventory.Itemized;
using Object = UnityEngine.Object;

/// <summary>
/// The host: builds a small scene in code as a scene file would hold it, then feeds the engine the
/// input read from standard input (key, mouse, button, frames) and prints the state after each run.
/// </summary>
public static class Program
{
	private static GameObject player;

	public static void Main ()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Action command = Parse(w);
			if (command == null) Console.Error.WriteLine("Not understood: " + line);
			else command();
		}
	}

	/// <summary>
	/// The command of one input line, or null when it is not one.
	/// </summary>
	private static Action Parse (string[] w)
	{
		try
		{
			switch (w[0])
			{
			case "key": return Hold(Enum.Parse<KeyCode>(w[1], true).ToString(), w[2]);
			case "button": return Hold("mouse " + int.Parse(w[1]), w[2]);
			case "mouse":
				float dx = float.Parse(w[1], CultureInfo.InvariantCulture), dy = float.Parse(w[2], CultureInfo.InvariantCulture);
				return () => { Input.SetAxis("Mouse Axis X", dx); Input.SetAxis("Mouse Axis Y", dy); };
			case "frames": int n = int.Parse(w[1]); return () => Run(n);
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
		{
		}
		return null;
	}

	private static Action Hold (string name, string state)
	{
		if (state != "down" && state != "up") return null;
		return () => Input.Set(name, state == "down");
	}

	/// <summary>
	/// Runs n frames; a mouse movement lasts the first of them.
	/// </summary>
	private static void Run (int n)
	{
		if (n <= 0) return;
		Engine.Frame();
		Input.SetAxis("Mouse Axis X", 0);
		Input.SetAxis("Mouse Axis Y", 0);
		Engine.Frame(n - 1);
		Vector3 p = player.transform.position;
		string enemies = string.Join(" ", Enemy.Active.Select(e => e.name + "=" + e.GetComponent<Health>().current.ToString("0.##", CultureInfo.InvariantCulture)));
		Items.Weapon weapon = Items.Weapon.Current;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0.00}s player ({1:0.00}, {2:0.00}, {3:0.00}) clip {4} enemies [{5}] XP {6}",
			Time.time, p.x, p.y, p.z, weapon == null ? "-" : weapon.clip.ToString(), enemies, Progression.XP));
	}

	/// <summary>
	/// An object under parent at a local position, on the parent's layer, with the components added in order.
	/// </summary>
	private static GameObject Child (string name, Transform parent, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.layer = parent.gameObject.layer;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	private static void Build ()
	{
		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);

		// The shot the weapon fires, pooled by the asset cache.
		Projectile bullet = GameObject.CreatePrefab("Bullet").AddComponent<Projectile>();
		bullet.speed = 40;

		// The player rig, a prefab woken whole when instantiated.
		GameObject rig = GameObject.CreatePrefab("Player");
		rig.layer = LayerMask.NameToLayer("Player");
		rig.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		rig.AddComponent<eFPS_Control>();
		rig.AddComponent<eFPS_ControlAssignment>();
		rig.AddComponent<eFPS_VirtualInput>();
		eFPS_Controller controller = rig.AddComponent<eFPS_Controller>();
		controller.properties = ScriptableObject.CreateInstance<eFPS_ControllerProperties>();
		controller.properties.acceleration = 0.08f; // top speed = acceleration per frame: about 5 m/s
		rig.AddComponent<Health>().isPlayer = true;
		rig.AddComponent<Player>();
		rig.AddComponent<ProjectileParent>();
		Child("Hitbox", rig.transform, Vector3.up, typeof(BoxCollider), typeof(Hitbox)).GetComponent<BoxCollider>().size = new Vector3(0.8f, 2, 0.8f);
		Transform head = Child("Head", rig.transform, new Vector3(0, 1.6f, 0)).transform;
		GameObject view = Child("Camera", head, Vector3.zero, typeof(Camera), typeof(eFPS_POV), typeof(ProjectileVector));
		view.tag = "MainCamera";
		eFPS_POV pov = view.GetComponent<eFPS_POV>();
		pov.controller = controller;
		pov.povTransform = view.transform;
		pov.properties = ScriptableObject.CreateInstance<eFPS_POVProperties>();
		GameObject gun = Child("Weapon", view.transform, new Vector3(0.25f, -0.25f, 0.4f));
		Transform pivot = Child("Pivot", gun.transform, Vector3.zero).transform;
		Transform model = Child("Model", pivot, Vector3.zero).transform;
		Child("Muzzle", model, new Vector3(0, 0, 0.3f), typeof(ProjectileOrigin));
		eFPS_Ghost ghost = gun.AddComponent<eFPS_Ghost>();
		ghost.controller = controller;
		ghost.pivotPrimary = model;
		ghost.pivotSecondary = pivot;
		ghost.properties = ScriptableObject.CreateInstance<eFPS_GhostProperties>();
		eFPS_Weapon weapon = gun.AddComponent<eFPS_Weapon>();
		weapon.weaponTransform = gun.transform;
		weapon.ghost = ghost;
		weapon.projectile = bullet;
		player = (GameObject)Object.Instantiate(rig, Vector3.zero, Quaternion.identity);

		// The weapon item in hand, made from its blueprint (index 0, the rig's weapon).
		Blueprints.Weapon pistol = GameObject.CreatePrefab("Pistol").AddComponent<Blueprints.Weapon>();
		pistol.title = "Pistol";
		Items.Weapon item = (Items.Weapon)pistol.CreateItem();
		Items.Weapon.Available.Add(item);
		Items.Weapon.Current = item;

		// The enemy kind the spawn picks from Resources "Enemies", and a spawn point ahead of the player.
		GameObject skeleton = GameObject.CreatePrefab("Skeleton");
		skeleton.AddComponent<Enemy>();
		skeleton.AddComponent<Health>().xp = 10;
		Child("Hitbox", skeleton.transform, Vector3.up, typeof(BoxCollider), typeof(Hitbox)).GetComponent<BoxCollider>().size = new Vector3(0.8f, 2, 0.8f);
		skeleton.AddComponent<CachedObject>();
		Resources.Register("Enemies", skeleton);
		GameObject spawn = new GameObject("Enemy Spawn");
		spawn.transform.position = new Vector3(0, 0, 8);
		spawn.AddComponent<EnemySpawn>();

		// The level's rules: hand control to the player once everything has started.
		SetPlayerControl enable = new SetPlayerControl();
		enable.Reset();
		new GameObject("Level Rules").AddComponent<PlayMakerFSM>().Fsm.AddState("Play", enable);
	}
}
