using System.Linq;
using D2.Inventory.Blueprinting;
using D2.Inventory.Itemized;
using D2.Inventory.Pickups;
using D2.Inventory.UI;
using D2.Inventory.WeaponModifiers;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;
using BP = D2.Inventory.Blueprinting;
using Weapon = D2.Inventory.Itemized.Weapon;

public class InventoryTests : GameTest, System.IDisposable
{
	/// <summary>
	/// Where world objects (chests, pickups, the player) stand: far from the UI camera's view, so touches never hit them.
	/// </summary>
	static readonly Vector3 World = new Vector3(0, 5000, 0);

	static BP.Weapon pistol;
	static Blueprint[] loaded, catalogued;

	/// <summary>
	/// Blueprints and Catelog load once per run (static constructors), so they load here, before any test, from an active
	/// pistol and an inactive kit under Items/Blueprints and a plan under Items/Recipes; then they are left empty for the tests.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void LoadBlueprints ()
	{
		pistol = Print<BP.Weapon>("Pistol");
		BP.Health kit = Print<BP.Health>("Kit");
		kit.gameObject.SetActive(false);
		Resources.Register("Items/Blueprints", pistol.gameObject);
		Resources.Register("Items/Blueprints", kit.gameObject);
		Resources.Register("Items/Recipes", Print<BP.CraftRecipe>("Plan").gameObject);
		loaded = Blueprints.Available;
		catalogued = Catelog.Available;
		Blueprints.Available = Catelog.Available = new Blueprint[0];
		Resources.Clear();
	}

	public InventoryTests ()
	{
		Item.Selected = null;
		Item.Details = null;
		Container.Selected = null;
		Chest.Selected = null;
		Table.Selected = null;
		Weapon.Available.Clear();
		Weapon.Current = null;
		InventoryUI.Enabled = true;
	}

	/// <summary>
	/// J20: a filled grid shows its item as an icon; dragged onto a weapon slot it is equipped and counted by the ammo label, dragged back it is not.
	/// </summary>
	[Fact]
	public void WeaponDraggedBetweenGridAndWeaponSlotEquipsAndUnequips ()
	{
		UI();
		Grid grid = MakeGrid();
		WeaponSlot slot = MakeSlot<WeaponSlot>(null, 400);
		AmmoLabel ammo = Make("Ammo", null, typeof(UILabel), typeof(AmmoLabel)).GetComponent<AmmoLabel>();
		ammo.label = ammo.GetComponent<UILabel>();
		ContainerFiller filler = grid.gameObject.AddComponent<ContainerFiller>();
		filler.blueprint = Print<BP.Weapon>("Gun", 2, 1);
		filler.insert = true;
		Engine.Frame(2);
		Icon icon = grid.GetComponentInChildren<Icon>();
		Assert.Equal(new Vector3(-160, -180, 0), icon.transform.localPosition);

		Drag(Cell(0, 0), At(400, 0));
		Engine.Frame();
		Weapon gun = (Weapon)slot.item;
		Assert.Same(gun, Weapon.Current);
		Assert.Equal(new[] { gun }, Weapon.Available);
		Assert.Equal("6/6", ammo.label.text);
		Assert.Empty(grid.Contents());
		Assert.False(icon.gameObject.activeSelf);

		Drag(At(400, 0), Cell(3, 3));
		Engine.Frame();
		Assert.Null(Weapon.Current);
		Assert.Empty(Weapon.Available);
		Assert.Equal("----", ammo.label.text);
		Assert.Same(gun, grid.ItemAtGrid(new Vector2(2, 3)).item);
	}

	/// <summary>
	/// Grid mend: a stack of 5 dragged from a slot onto a stack of 2 makes 7; a stack the target can't hold all of goes back to its slot.
	/// </summary>
	[Fact]
	public void StackDroppedOnStackMergesItsWholeAmount ()
	{
		UI();
		Grid grid = MakeGrid();
		Slot slot = MakeSlot<Slot>(null, 400);
		BP.RecipeComponent part = Print<BP.RecipeComponent>("Part");
		grid.ItemAdd(Stack(part, 2));
		slot.ItemAdd(Stack(part, 5));
		Drag(At(400, 0), Cell(0, 0));
		Engine.Frame();
		Assert.Equal(7, ((StackableItem)grid.Contents().Single()).amount);
		Assert.Null(slot.item);
		Assert.Equal("7", grid.GetComponentInChildren<Icon>().stackLabel.text);

		slot.ItemAdd(Stack(part, 14));
		Drag(At(400, 0), Cell(0, 0));
		Assert.Equal(7, ((StackableItem)grid.Contents().Single()).amount);
		Assert.Equal(14, ((StackableItem)slot.item).amount);
	}

	/// <summary>
	/// GridTransform mend: a 3 x 3 item dropped over a 1 x 1 one (no corner of it inside) overlaps, so it is refused and goes back where it was;
	/// a press at the centre of the 1 x 1 item's cell lifts it.
	/// </summary>
	[Fact]
	public void LargeItemDroppedOverSmallOneIsRefused ()
	{
		UI();
		Grid grid = MakeGrid();
		Item small = Print<BP.Health>("Kit").CreateItem(), large = Print<BP.Weapon>("Gun", 3, 3).CreateItem();
		grid.ItemAdd(small, new GridTransform(Vector2.one) { position = new Vector2(3, 3) });
		grid.ItemAdd(large, new GridTransform(new Vector2(3, 3)) { position = new Vector2(6, 6) });
		Drag(Cell(7, 7), Cell(4, 4));
		Assert.Same(small, grid.ItemAtGrid(new Vector2(3, 3)).item);
		Assert.Same(large, grid.ItemAtGrid(new Vector2(6, 6)).item);
		Assert.Null(grid.ItemAtGrid(new Vector2(2, 2)));
		Assert.Null(Item.Selected);
		Drag(Cell(3, 3), Cell(5, 5));
		Assert.Same(small, grid.ItemAtGrid(new Vector2(5, 5)).item);
	}

	/// <summary>
	/// J18: Blueprints load only the active blueprints under their path (Catelog all under Items); a weapon's stats follow quality, upgrade and its recipe,
	/// whose quality is rolled over the result's levels.
	/// </summary>
	[Fact]
	public void BlueprintsLoadActiveOnesAndWeaponStatsFollowLevels ()
	{
		Assert.Equal(new Blueprint[] { pistol }, loaded);
		Assert.Equal(3, catalogued.Length);

		BP.Weapon gun = Print<BP.Weapon>("Gun");
		gun.qualityLevels.Add(new BP.Weapon.QualityLevel());
		gun.qualityLevels.Add(new BP.Weapon.QualityLevel { modifier = new BP.Weapon.Modifier { clipSize = new Vector2(2, 2) } });
		gun.upgradeLevels.Add(new BP.Weapon.Modifier { damage = new Vector2(3, 3) });
		BP.CraftRecipe plan = Print<BP.CraftRecipe>("Plan");
		plan.result = gun;
		Weapon w = (Weapon)gun.CreateItem();
		Assert.Equal(6, w.clip);
		Assert.Equal(new Vector2(3, 6), w.properties.damage);
		w.quality = 5;
		Assert.Equal(12, w.properties.clipSize);
		Assert.Equal(6, gun.baseProperties.clipSize);

		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 40).Select(i => ((ConditionedItem)plan.CreateItem()).quality).Distinct().OrderBy(q => q));
		D2.Inventory.Itemized.CraftRecipe recipe = (D2.Inventory.Itemized.CraftRecipe)plan.CreateItem();
		recipe.quality = 1;
		Weapon made = (Weapon)recipe.CraftItem();
		Assert.Equal(12, made.properties.clipSize);
	}

	/// <summary>
	/// J19 / J38: SpawnCraftableItem sends a recipe and a unit per part through Limbo to its spawner, and an enabled random spawner
	/// throws one random blueprint, as pickups; they can't be taken during the delay, then the player's receiver takes them into its grid
	/// and they fly back to the pool.
	/// </summary>
	[Fact]
	public void SpawnedPickupsAreCollectedAfterTheDelay ()
	{
		UI();
		GameObject player = Make("Player", null, typeof(BoxCollider), typeof(D2.Actors.Player));
		player.transform.position = World;
		Grid grid = MakeGrid();
		grid.gameObject.AddComponent<PickupReceiver>();
		Spawner<LimboSpawner>();
		Make("Limbo", grid.transform, typeof(Limbo));
		BP.RecipeComponent part = Print<BP.RecipeComponent>("Part");
		BP.CraftRecipe plan = Print<BP.CraftRecipe>("Plan");
		part.pickup = plan.pickup = PickupPrefab();
		plan.resources.Add(new Blueprint.Resource { blueprint = part, amount = 2 });
		Blueprints.Available = new Blueprint[] { part };
		Spawner<RandomSpawner>().enabled = true;

		new GameObject("FSM").AddComponent<PlayMakerFSM>().Fsm.AddState("Spawn", new SpawnCraftableItem { gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = plan.gameObject } });
		Engine.Frame(5);
		Pickup[] pickups = Object.FindObjectsOfType<Pickup>();
		Assert.Equal(4, pickups.Length);
		Assert.All(pickups, p => Assert.Equal(World, p.transform.position));
		Assert.Empty(grid.Contents());

		player.transform.position = World + Vector3.right * 10;
		Engine.Frame(30);
		player.transform.position = World;
		Engine.Frame(20);
		Assert.True(grid.Contains(plan, 1));
		Assert.True(grid.Contains(part, 3));
		Assert.Equal(2, grid.Contents().Count);
		Assert.All(pickups, p => Assert.Equal("Inactive", p.transform.parent.name));
	}

	/// <summary>
	/// J20: an item lifted from the grid follows the pointer in Limbo; dropped on a full slot while its old cell has been taken, it falls
	/// out of Limbo as a pickup. So does one lifted from a slot that is filled again, and it is no longer held.
	/// </summary>
	[Fact]
	public void HeldItemWithNowhereToGoFallsOutOfLimbo ()
	{
		UI();
		Grid grid = MakeGrid();
		Spawner<LimboSpawner>();
		Limbo limbo = Make("Limbo", grid.transform, typeof(Limbo)).GetComponent<Limbo>();
		limbo.icon = (Icon)Object.Instantiate(grid.iconPrefab);
		limbo.icon.transform.parent = grid.transform;
		BP.Health kit = Print<BP.Health>("Kit");
		BP.Weapon gun = Print<BP.Weapon>("Gun");
		kit.pickup = gun.pickup = PickupPrefab();
		Slot full = MakeSlot<Slot>(null, 400);
		full.ItemAdd(kit.CreateItem());
		grid.ItemAdd(gun.CreateItem());
		Engine.Frame();
		UICamera.Touch(Cell(0, 0), true);
		UICamera.Move(At(100, 50));
		Engine.Frame();
		Assert.Same(gun, limbo.item.blueprint);
		Assert.True(Vector3.Distance(new Vector3(100, 50, 0), limbo.icon.transform.localPosition) < 0.01f);

		grid.ItemAdd(kit.CreateItem());
		UICamera.Touch(At(400, 0), false);
		Assert.Null(Item.Selected);
		Assert.False(limbo.icon.gameObject.activeSelf);
		Pickup pickup = Object.FindObjectOfType<Pickup>();
		Assert.Same(gun, pickup.item.blueprint);
		Assert.Equal(World, pickup.transform.position);

		UICamera.Touch(At(400, 0), true);
		full.ItemAdd(kit.CreateItem());
		UICamera.Touch(At(400, 0), false);
		Assert.Null(Item.Selected);
		Assert.Equal(2, Object.FindObjectsOfType<Pickup>().Length);
	}

	/// <summary>
	/// J21 / J38: a crafter greys its resource icon (hidden until a recipe is set) and craft button while the grid lacks parts; with enough spread over two stacks,
	/// ProcessRecipe crafts the result and uses up recipe and both stacks. An everyFrame ProcessRecipe crafts once the result is taken, using up a
	/// non-stackable resource held in a slot.
	/// </summary>
	[Fact]
	public void CrafterReadiesWithEnoughPartsAndProcessRecipeCrafts ()
	{
		BP.RecipeComponent part = Print<BP.RecipeComponent>("Part");
		BP.CraftRecipe plan = Print<BP.CraftRecipe>("Plan");
		plan.result = Print<BP.Weapon>("Gun");
		plan.resources.Add(new Blueprint.Resource { blueprint = part, amount = 3 });
		part.stackMax = 2;
		Grid grid = MakeGrid();
		grid.ItemAdd(Stack(part, 2));

		GameObject bench = new GameObject("Crafter");
		CraftSlot schematic = MakeSlot<CraftSlot>(bench.transform, 400);
		ResultSlot result = MakeSlot<ResultSlot>(bench.transform, 450);
		ResourceSlot need = MakeSlot<ResourceSlot>(bench.transform, 500);
		GameObject icon = Make("Icon", need.transform);
		UISprite sprite = Make("Sprite", icon.transform, typeof(UISprite), typeof(UIEnabler)).GetComponent<UISprite>();
		need.icon = icon.AddComponent<Icon>();
		UILabel button = Make("Craft", bench.transform, typeof(UILabel), typeof(UIEnabler), typeof(CraftButton)).GetComponent<UILabel>();
		Crafter crafter = bench.AddComponent<Crafter>();
		crafter.inventory = grid;
		Engine.Frame();
		Assert.False(icon.activeSelf);
		Assert.False(schematic.ItemAdd(part.CreateItem()));
		Assert.True(schematic.ItemAdd(plan.CreateItem()));
		Engine.Frame();
		Assert.False(crafter.ready);
		Assert.Equal(3, ((StackableItem)need.item).amount);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), sprite.color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), button.color);

		grid.ItemAdd(Stack(part, 1));
		Assert.Equal(2, grid.Contents().Count);
		Engine.Frame();
		Assert.True(crafter.ready);
		Assert.Equal(Color.white, sprite.color);
		Assert.Equal(Color.white, button.color);
		bench.AddComponent<PlayMakerFSM>().Fsm.AddState("Craft", new ProcessRecipe());
		Engine.Frame();
		Assert.Same(plan.result, result.item.blueprint);
		Assert.Null(schematic.item);
		Assert.Empty(grid.Contents());
		Assert.False(crafter.ready);

		BP.Weapon barrel = Print<BP.Weapon>("Barrel");
		plan.resources[0] = new Blueprint.Resource { blueprint = barrel, amount = 1 };
		Slot store = MakeSlot<Slot>(null, 0);
		store.ItemAdd(barrel.CreateItem());
		crafter.inventory = store;
		schematic.ItemAdd(plan.CreateItem());
		new GameObject("Repeat").AddComponent<PlayMakerFSM>().Fsm.AddState("Craft", new ProcessRecipe { everyFrame = true,
			gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = bench } });
		Engine.Frame();
		Assert.NotNull(schematic.item);
		result.Clear();
		Engine.Frame(2);
		Assert.Same(plan.result, result.item.blueprint);
		Assert.Null(store.item);
	}

	/// <summary>
	/// J22 / Slot mend: a modder waits while its slot inventory holds too few parts, then adds the mod (stats through WeaponStats, up to the
	/// weapon's slots), takes the parts and moves the weapon to the result.
	/// </summary>
	[Fact]
	public void ModderWaitsForEnoughPartsThenModsTheWeapon ()
	{
		BP.RecipeComponent part = Print<BP.RecipeComponent>("Part");
		BP.ModRecipe scope = Print<BP.ModRecipe>("Scope");
		Make("Stats", scope.transform, typeof(WeaponStats)).GetComponent<WeaponStats>().modifier.range = new Vector2(2, 2);
		scope.resources.Add(new Blueprint.Resource { blueprint = part, amount = 3 });
		Weapon gun = (Weapon)Print<BP.Weapon>("Gun").CreateItem();
		Slot store = MakeSlot<Slot>(null, 0);
		store.ItemAdd(Stack(part, 2));

		GameObject bench = new GameObject("Modder");
		ModSlot schematic = MakeSlot<ModSlot>(bench.transform, 400);
		ModableSlot target = MakeSlot<ModableSlot>(bench.transform, 450);
		ResultSlot result = MakeSlot<ResultSlot>(bench.transform, 500);
		MakeSlot<ResourceSlot>(bench.transform, 550);
		Modder modder = bench.AddComponent<Modder>();
		modder.inventory = store;
		Assert.False(target.ItemAdd(part.CreateItem()));
		Assert.False(schematic.ItemAdd(gun));
		target.ItemAdd(gun);
		schematic.ItemAdd(scope.CreateItem());
		Engine.Frame();
		modder.Process();
		Assert.Same(gun, target.item);
		Assert.Equal(0, gun.modsCount);

		((StackableItem)store.item).AddToStack(1);
		Engine.Frame();
		modder.Process();
		Assert.Same(gun, result.item);
		Assert.Null(target.item);
		Assert.Null(schematic.item);
		Assert.Null(store.item);
		Assert.Equal(200, gun.properties.range);
		gun.ModsAdd(scope);
		Assert.Equal(1, gun.modsCount);
	}

	/// <summary>
	/// J23: a generated chest opens its door and fills the reader's grid while the player stands in it, keeps what the player leaves,
	/// and closes on exit, which OnChestEvent tells the FSM.
	/// </summary>
	[Fact]
	public void ChestOpensFillsReaderAndClosesOnExit ()
	{
		UI();
		Blueprints.Available = new Blueprint[] { Print<BP.Weapon>("Gun") };
		GameObject room = new GameObject("Room");
		GameObject box = Make("Chest", room.transform, typeof(BoxCollider));
		box.transform.position = World;
		box.GetComponent<BoxCollider>().isTrigger = true;
		Transform door = Make("Door", box.transform, typeof(Lornedor.SimpleTween)).transform;
		door.GetComponent<Lornedor.SimpleTween>().configurations.AddRange(new[] {
			new Lornedor.SimpleTween.NamedConfiguration { name = "Open", duration = 0.1f, pE = Vector3.up },
			new Lornedor.SimpleTween.NamedConfiguration { name = "Close", duration = 0.1f } });
		Chest chest = box.AddComponent<Chest>();
		chest.itemRange = new Vector2(3, 3);
		Chest.GenerateChildren(room.transform);
		Grid grid = MakeGrid();
		grid.gameObject.AddComponent<ChestReader>();
		Slot slot = MakeSlot<Slot>(null, 400);
		PlayMakerFSM fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Open").AddTransition("OnEvent", "Closed");
		fsm.Fsm.AddState("Closed");
		OnChestEvent exit = fsm.gameObject.AddComponent<OnChestEvent>();
		exit.type = OnChestEvent.Type.ZoneExit;
		exit.fsm = fsm;
		GameObject player = Make("Player", null, typeof(BoxCollider));
		player.transform.position = World;
		Engine.Frame(10);
		Assert.Same(chest, Chest.Selected);
		Assert.Equal(Vector3.up, door.localPosition);
		Assert.Equal(chest.items, grid.Contents());
		Assert.Equal(3, chest.items.Count);

		Drag(Cell(0, 0), At(400, 0));
		Engine.Frame();
		player.transform.position = Vector3.zero;
		Engine.Frame(10);
		Assert.Null(Chest.Selected);
		Assert.Equal(Vector3.zero, door.localPosition);
		Assert.Equal(2, chest.items.Count);
		Assert.DoesNotContain(slot.item, chest.items);
		Assert.Empty(grid.Contents());
		Assert.Equal("Closed", fsm.Fsm.ActiveStateName);
	}

	/// <summary>
	/// J24 / InfoWeapon mend: a quick tap on a slot (InfoResponder) tells the FSM, a slow press does not; the weapon panel shows the
	/// touched weapon's title and stats, clip size and luck among them.
	/// </summary>
	[Fact]
	public void TappedWeaponShowsItsStatsInInfoPanel ()
	{
		UI();
		BP.Weapon print = Print<BP.Weapon>("Gun");
		print.title = "Pistol";
		print.baseProperties.clipSize = 8;
		print.baseProperties.luck = 2;
		print.baseProperties.upgradeCost = 5;
		Slot slot = MakeSlot<Slot>(null, 400);
		slot.ItemAdd(print.CreateItem());
		PlayMakerFSM fsm = slot.gameObject.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle").AddTransition("OnEvent", "Info");
		fsm.Fsm.AddState("Info");
		slot.gameObject.AddComponent<InfoResponder>().fsm = fsm;
		InfoWeapon info = new GameObject("Info").AddComponent<InfoWeapon>();
		info.title = Label();
		info.clipSize = Label();
		info.luck = Label();
		info.upgradecost = Label();
		Engine.Frame();
		UICamera.Touch(At(400, 0), true);
		Engine.Frame(20);
		UICamera.Touch(At(400, 0), false);
		Assert.Equal("Idle", fsm.Fsm.ActiveStateName);
		Drag(At(400, 0), At(400, 0)); // a quick tap
		Assert.Equal("Info", fsm.Fsm.ActiveStateName);
		Engine.Frame();
		Assert.NotNull(slot.item);
		Assert.Equal("Pistol", info.title.text);
		Assert.Equal("8", info.clipSize.text);
		Assert.Equal("2", info.luck.text);
		Assert.Equal("5", info.upgradecost.text);
	}

	/// <summary>
	/// J38: entering a table beside a chest (OnTableEnter) runs GetChestStatus, ChestIsOpen, TableIsOpen and ItemIsOfType in turn,
	/// which goes on to UILabelText only once an upgradable item (a weapon) is the selected item.
	/// </summary>
	[Fact]
	public void InventoryActionsFollowChestTableAndSelectedItem ()
	{
		Make("Player", null, typeof(BoxCollider));
		Make("Chest", null, typeof(BoxCollider), typeof(Chest)).GetComponent<BoxCollider>().isTrigger = true;
		Make("Table", null, typeof(BoxCollider), typeof(Table)).GetComponent<BoxCollider>().isTrigger = true;
		UILabel label = Label();
		FsmBool open = new FsmBool();
		PlayMakerFSM fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle").AddTransition("OnEvent", "Chest");
		fsm.Fsm.AddState("Chest", new GetChestStatus { chestActive = open }, new ChestIsOpen { chestOpenEvent = Go }).AddTransition("GO", "Table");
		fsm.Fsm.AddState("Table", new TableIsOpen { tableOpenEvent = Go }).AddTransition("GO", "Item");
		fsm.Fsm.AddState("Item", new ItemIsOfType { type = ItemType.Upgradable, itemTypeEvent = Go }).AddTransition("GO", "Label").AddTransition("AGAIN", "Item");
		fsm.Fsm.AddState("Label", new UILabelText { label = label, text = "Armed" });
		fsm.gameObject.AddComponent<OnTableEnter>().fsm = fsm;
		Item.Selected = Print<BP.CraftRecipe>("Plan").CreateItem();
		Engine.Frame();
		Assert.True(open.Value);
		Assert.Equal("Item", fsm.Fsm.ActiveStateName);

		Item.Selected = Print<BP.Weapon>("Gun").CreateItem();
		fsm.SendEvent("AGAIN");
		Assert.Equal("Armed", label.text);
	}

	/// <summary>
	/// Leaves Blueprints empty again for other tests (chest generation draws from it).
	/// </summary>
	void System.IDisposable.Dispose ()
	{
		Blueprints.Available = new Blueprint[0];
		Dispose();
	}

	static T Print<T> (string name, int w = 1, int h = 1) where T : Blueprint
	{
		T b = GameObject.CreatePrefab(name).AddComponent<T>();
		b.uiSize = new Vector2(w, h);
		return b;
	}

	static Item Stack (Blueprint b, int amount)
	{
		StackableItem item = (StackableItem)b.CreateItem();
		item.amount = amount;
		return item;
	}

	/// <summary>
	/// An orthographic UI camera at z -10: screen point (640 + x, 360 + y) looks at world (x, y).
	/// </summary>
	static void UI ()
	{
		Camera cam = Make("UI", null, typeof(Camera), typeof(UICamera)).GetComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		cam.orthographic = true;
		cam.orthographicSize = 360;
	}

	static Vector2 At (float x, float y) { return new Vector2(640 + x, 360 + y); }

	/// <summary>
	/// The screen point at the centre of cell (x, y) of a grid made by MakeGrid.
	/// </summary>
	static Vector2 Cell (int x, int y) { return At(x * 40 - 180, y * 40 - 180); }

	static void Drag (Vector2 from, Vector2 to)
	{
		UICamera.Touch(from, true);
		UICamera.Touch(to, false);
	}

	/// <summary>
	/// A 10 x 10 grid of 40-unit cells at the origin, its collider input on a child, icons from a prefab with a stack label.
	/// </summary>
	static Grid MakeGrid ()
	{
		GameObject root = new GameObject("Grid");
		Make("Input", root.transform, typeof(GridInput)).GetComponent<BoxCollider>().size = new Vector3(400, 400, 1);
		Grid grid = root.AddComponent<Grid>();
		GameObject icon = GameObject.CreatePrefab("Icon");
		Make("Stack", icon.transform, typeof(UILabel));
		grid.iconPrefab = icon.AddComponent<Icon>();
		grid.iconPrefab.stackLabel = icon.GetComponentInChildren<UILabel>();
		return grid;
	}

	/// <summary>
	/// A pickup prefab: a floating body with a trigger zone on a child.
	/// </summary>
	static Pickup PickupPrefab ()
	{
		GameObject prefab = GameObject.CreatePrefab("Pickup");
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<Rigidbody>().useGravity = false;
		GameObject zone = Make("Zone", prefab.transform, typeof(PickupZone));
		zone.GetComponent<SphereCollider>().isTrigger = true;
		zone.GetComponent<Rigidbody>().isKinematic = true;
		return prefab.AddComponent<Pickup>();
	}

	static T Spawner<T> () where T : PickupSpawner
	{
		T spawner = Make(typeof(T).Name, null, typeof(T)).GetComponent<T>();
		spawner.transform.position = World;
		spawner.forceLocalMin = spawner.forceLocalMax = Vector3.zero;
		spawner.pickupDelayTime = 0.5f;
		return spawner;
	}

	static UILabel Label () { return Make("Label", null, typeof(UILabel)).GetComponent<UILabel>(); }

	static T MakeSlot<T> (Transform parent, float x) where T : Slot
	{
		GameObject go = Make(typeof(T).Name, parent, typeof(SlotInput), typeof(T));
		go.transform.position = new Vector3(x, 0, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		return go.GetComponent<T>();
	}

	static FsmEvent Go { get { return new FsmEvent("GO"); } }
}
