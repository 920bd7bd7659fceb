using System;
using System.Linq;
using D2.Minimaps;
using D2.Zones;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Lornedor;
using Lornedor.Dungeons.Random;
using Lornedor.Navigation;
using UnityEngine;
using Xunit;
using Room = Lornedor.Dungeons.Random.Room;

public class DungeonTests : GameTest, IDisposable
{
	/// <summary>
	/// A Floor sets the state maps' static minimap layers; the default goes back for other tests.
	/// </summary>
	public new void Dispose ()
	{
		Lornedor.StateMaps.RenderersMap.Object.ignoreLayers = 0;
		base.Dispose();
	}

	class Loot : CachedRoomObject { }

	class Counter : ZoneObject
	{
		public int enters, exits;
		protected override void OnEnter () { enters++; }
		protected override void OnExit () { exits++; }
	}

	/// <summary>
	/// Adds a component to an inactive object, sets its fields, then wakes it (as a scene object loads).
	/// </summary>
	static T Wake<T> (GameObject go, Action<T> set) where T : Component
	{
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// A scene room the pool copies (autoCache): a trigger box of the given size, a floor renderer, a minimap icon
	/// renderer on layer 5, and exits on its walls at the given yaws, each with a hidden blocker and a door that lifts
	/// on "Open". With walkIn, a RoomTrigger inside and the box off (the stand-in fires triggers between static colliders).
	/// </summary>
	static Room Prefab (Room.Type type, float size, bool walkIn, params float[] yaws)
	{
		GameObject go = new GameObject(type.ToString());
		go.SetActive(false);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, 4, size);
		box.isTrigger = true;
		box.enabled = !walkIn;
		Make("Floor", go.transform, typeof(MeshRenderer));
		Make("Icon", go.transform, typeof(MeshRenderer)).layer = 5;
		if (walkIn)
		{
			box = Make("Trigger", go.transform, typeof(BoxCollider), typeof(RoomTrigger)).GetComponent<BoxCollider>();
			box.size = Vector3.one * size * 0.8f;
			box.isTrigger = true;
		}
		foreach (float yaw in yaws)
		{
			Exit exit = Make("Exit", go.transform, typeof(Exit)).GetComponent<Exit>();
			exit.transform.localRotation = Quaternion.Euler(0, yaw, 0);
			exit.transform.localPosition = exit.transform.localRotation * Vector3.forward * size / 2;
			exit.blocker = Make("Blocker", exit.transform, typeof(MeshRenderer)).GetComponent<Renderer>();
			exit.blocker.enabled = false;
			exit.doorTween = Make("Door", exit.transform, typeof(SimpleTween)).GetComponent<SimpleTween>();
			exit.doorTween.configurations.Add(new SimpleTween.NamedConfiguration { name = "Open", duration = 0.25f, pE = Vector3.up * 3 });
		}
		return Wake<Room>(go, r => { r.type = type; r.autoCache = true; });
	}

	/// <summary>
	/// The minimap marker prefab (Resources "Minimap/Rooms") and the four kinds of dungeon room, rooms in two sizes.
	/// </summary>
	static void Dungeon ()
	{
		GameObject marker = GameObject.CreatePrefab("Marker");
		marker.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		D2.Minimaps.Room markerRoom = marker.AddComponent<D2.Minimaps.Room>();
		markerRoom.colorActive = Color.green;
		markerRoom.colorInactive = Color.black;
		Resources.Register("Minimap/Rooms", marker);
		Room.AvailablePrefabs.Clear();
		Prefab(Room.Type.Cap, 10, false, 0);
		Prefab(Room.Type.Connector, 4, false, 0, 180);
		Prefab(Room.Type.Room, 10, false, 0, 90, 180, 270);
		Prefab(Room.Type.Boss, 10, false, 0, 180);
		Prefab(Room.Type.Room, 24, false, 0, 90, 180, 270);
	}

	static FsmOwnerDefault At (FsmGameObject go)
	{
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = go };
	}

	static float Door (Exit exit) { return exit.doorTween.transform.localPosition.y; }

	static void Join (Exit a, Exit b) { a.attachedRoom = b.owner; b.attachedRoom = a.owner; }

	/// <summary>
	/// The path is the start (a cap unless rebuilt from another room), then connector and room pairs ending in boss and cap,
	/// each pair joined exit to exit; no rooms overlap; the start is current; only the floor's rooms are out of the pool,
	/// each with a minimap marker.
	/// </summary>
	static void AssertFloor (Floor floor, int pathSize, Room.Type start = Room.Type.Cap)
	{
		Assert.Equal(2 * pathSize + 1, floor.pathRooms.Count);
		Assert.Equal(floor.pathRooms.Count + floor.altRooms.Count, floor.rooms.Count);
		Assert.True(floor.pathRooms[0].type == start && floor.pathRooms[0].isStart);
		Assert.True(floor.pathRooms[2 * pathSize].type == Room.Type.Cap && !floor.pathRooms[2 * pathSize].isStart);
		Assert.Equal(Room.Type.Boss, floor.pathRooms[2 * pathSize - 2].type);
		for (int i = 0; i + 1 < floor.pathRooms.Count; i++)
		{
			Exit a = floor.pathRooms[i].JoinedExit(floor.pathRooms[i + 1]), b = floor.pathRooms[i + 1].JoinedExit(floor.pathRooms[i]);
			Assert.Equal(i % 2 == 1, floor.pathRooms[i].type == Room.Type.Connector);
			Assert.True(Vector3.Distance(a.transform.position, b.transform.position) < 0.01f);
			Assert.True(Vector3.Dot(a.transform.forward, b.transform.forward) < -0.99f);
		}
		foreach (Room a in floor.rooms)
		{
			Bounds inner = new Bounds(a.bounds.center, a.bounds.size - Vector3.one * 0.1f);
			Assert.Equal(1, floor.rooms.Count(b => inner.Intersects(b.bounds)));
		}
		Assert.Same(floor.rooms[0], Room.Current);
		Assert.Equal(floor.rooms.Count, UnityEngine.Object.FindObjectsOfType<Room>().Count(r => r.collider.enabled));
		Assert.Equal(floor.rooms.Count, UnityEngine.Object.FindObjectOfType<Minimap>().transform.childCount);
	}

	static Renderer Ground (Room room, string part = "Floor") { return room.transform.Find(part).GetComponent<Renderer>(); }

	/// <summary>
	/// J13: Floor.Generate(n) chains start cap, connectors, rooms, boss and end cap into a joined path with branches,
	/// no two rooms overlapping, fills the minimap and fires Event_GenerationComplete; a new floor starts from the
	/// current room, hangs no branch on it and returns the others to the pool.
	/// </summary>
	[Fact]
	public void FloorGeneratesJoinedPathWithoutOverlapAndRebuildsFromCurrentRoom ()
	{
		Dungeon();
		Floor floor = new GameObject("Floor").AddComponent<Floor>();
		int done = 0;
		Floor.Event_GenerationComplete.Subscribe(() => done++);
		floor.Generate(5);
		for (int i = 0; i < 200 && done == 0; i++) Engine.Frame();
		Assert.Equal(1, done);
		Assert.False(floor.enabled);
		AssertFloor(floor, 5);
		Assert.NotEmpty(floor.altRooms);

		Room start = Room.Current = floor.pathRooms[2];
		floor.Generate(3);
		for (int i = 0; i < 200 && done == 1; i++) Engine.Frame();
		Assert.Equal(2, done);
		AssertFloor(floor, 3, Room.Type.Room);
		Assert.Same(start, floor.rooms[0]);
		Assert.Single(start.exits, e => e.attachedRoom != null);
	}

	/// <summary>
	/// J14: a player entering a room's trigger makes it current (FSM_DungeonEvent tells the FSM); opening an exit
	/// opens the joined door, blocking reaches FSM_ExitEvent, and a room object returns to the pool with its room.
	/// </summary>
	[Fact]
	public void PlayerEntersRoomWhoseExitsAndObjectsFollowIt ()
	{
		Room.AvailablePrefabs.Clear();
		Room a = Room.Retrieve(Prefab(Room.Type.Room, 10, false, 0, 90)), b = Room.Retrieve(Prefab(Room.Type.Cap, 10, true, 180));
		a.Restore();
		b.Restore();
		b.transform.position = new Vector3(0, 0, 14);
		Join(a.exits[0], b.exits[0]);
		Room.Current = a;
		GameObject player = Make("Player", null, typeof(BoxCollider));
		player.layer = LayerMask.NameToLayer("Player");
		PlayMakerFSM fsm = new GameObject("Brain").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle").AddTransition("CHANGED", "Moved");
		fsm.Fsm.AddState("Moved").AddTransition("BLOCKED", "Blocked");
		fsm.Fsm.AddState("Blocked");
		Wake<FSM_DungeonEvent>(new GameObject("OnRoom"), e => { e.type = FSM_DungeonEvent.Type.CurrentRoomChanged; e.fsm = fsm; e.eventName = "CHANGED"; });
		Wake<FSM_ExitEvent>(new GameObject("OnBlock"), e => { e.type = FSM_ExitEvent.Type.OnBlock; e.exit = a.exits[1]; e.fsm = fsm; e.eventName = "BLOCKED"; });
		Engine.Frame();
		Assert.Equal("Idle", fsm.Fsm.ActiveStateName);
		player.transform.position = b.transform.position;
		Engine.Frame();
		Assert.Same(b, Room.Current);
		Assert.Same(a, Room.Previous);
		Assert.Equal("Moved", fsm.Fsm.ActiveStateName);

		a.exits[0].Open();
		Engine.Frame(30);
		Assert.True(Door(a.exits[0]) > 2.9f && Door(b.exits[0]) > 2.9f);
		Assert.Equal(0, Door(a.exits[1]));

		a.SetVisiblity(false, 0);
		Assert.True(a.exits[1].blocker.enabled);
		Assert.False(a.exits[0].blocker.enabled);
		Assert.Equal("Blocked", fsm.Fsm.ActiveStateName);

		Loot loot = (Loot)Make("Loot", null, typeof(Loot)).GetComponent<Loot>().Retrieve();
		loot.Restore();
		Assert.Same(b, loot.room);
		Assert.Contains(loot, b.objects);
		b.Return();
		Assert.Null(loot.room);
		Assert.Empty(b.objects);
		Assert.False(loot.enabled);
		Assert.Null(b.exits[0].attachedRoom);
	}

	/// <summary>
	/// J15: Minimap.Add lays a marker over each room (connectors dim), the current room's marker dims when a room
	/// completes, Clear removes the markers and they stop listening; the minimap camera follows its target.
	/// </summary>
	[Fact]
	public void MinimapMarksRoomsAndDimsCompletedCurrentRoom ()
	{
		Dungeon();
		Room r1 = Room.RetrieveType(Room.Type.Room), c = Room.RetrieveType(Room.Type.Connector), r2 = Room.RetrieveType(Room.Type.Room);
		c.transform.position = new Vector3(0, 0, 7);
		r2.transform.position = new Vector3(0, 0, 14);
		foreach (Room room in new[] { r1, c, r2 })
		{
			room.Restore();
			Minimap.Add(room);
		}
		Transform map = UnityEngine.Object.FindObjectOfType<Minimap>().transform;
		Renderer[] marks = map.GetComponentsInChildren<Renderer>();
		Assert.Equal(new Vector3(0, 0, 7), marks[1].transform.position);
		Assert.Equal(new Vector3(4, 4, 4), marks[1].transform.localScale);
		Assert.Equal(Color.black, marks[1].material.color);

		Room.Current = r1;
		Room.Event_Complete.Trigger();
		Assert.Equal(Color.black, marks[0].material.color);
		Assert.Equal(Color.green, marks[2].material.color);

		Minimap.Clear();
		Engine.Frame();
		Assert.Equal(0, map.childCount);
		Room.Current = r2;
		Room.Event_Complete.Trigger();
		Assert.Equal(Color.green, marks[2].material.color);

		GameObject player = new GameObject("Player");
		GameObject camera = Make("Camera", player.transform);
		camera.transform.localPosition = Vector3.up * 20;
		camera.AddComponent<D2.Minimaps.Camera>();
		Assert.Null(camera.transform.parent);
		player.transform.position = new Vector3(3, 0, 5);
		Engine.Frame();
		Assert.Equal(new Vector3(3, 20, 5), camera.transform.position);

		MiniMapRoom icon = Make("Icon", null, typeof(MeshRenderer), typeof(MiniMapRoom)).GetComponent<MiniMapRoom>();
		icon.Hide(null);
		Assert.False(icon.renderer.enabled);
		icon.Show(null);
		Assert.True(icon.renderer.enabled);
	}

	/// <summary>
	/// J16: a Navigator heads straight for a target in clear sight (triggers do not block); behind a wall it has a
	/// path only through the current room's Map, by the shortest waypoint; with its target cleared it has none.
	/// </summary>
	[Fact]
	public void NavigatorGoesAroundWallThroughCurrentRoomMap ()
	{
		GameObject go = new GameObject("Room");
		go.SetActive(false);
		Transform nodes = Make("Map", go.transform, typeof(Map)).transform;
		Make("Far", nodes).transform.position = new Vector3(-8, 0, 5);
		Make("Near", nodes).transform.position = new Vector3(5, 0, 5);
		Room room = Wake<Room>(go, r => r.GetComponent<BoxCollider>().isTrigger = true);
		Navigator guard = Make("Guard", null, typeof(Navigator)).GetComponent<Navigator>();
		GameObject target = Make("Target", null, typeof(BoxCollider));
		target.transform.position = new Vector3(0, 0, 10);
		guard.target = target;
		GameObject mist = Make("Mist", null, typeof(BoxCollider));
		mist.transform.position = new Vector3(0, 0, 3);
		mist.GetComponent<Collider>().isTrigger = true;
		Assert.True(guard.hasPath);
		Assert.Equal(target.transform.position, guard.waypoint);

		GameObject wall = Make("Wall", null, typeof(BoxCollider));
		wall.transform.position = new Vector3(0, 0, 5);
		wall.GetComponent<BoxCollider>().size = new Vector3(6, 4, 1);
		Assert.False(guard.hasPath);
		Room.Current = room;
		Assert.Same(room.map, Map.Current);
		Assert.True(guard.hasPath);
		Assert.Equal(new Vector3(5, 0, 5), guard.waypoint);
		guard.target = null;
		Assert.False(guard.hasPath);
	}

	/// <summary>
	/// J17: a "Player"-layer collider entering a Zone's trigger fires its ZoneObject's OnEnter and leaving fires
	/// OnExit, once across overlapping zones; other colliders do not count, but FSM_Event_Zone tells its FSM of any.
	/// </summary>
	[Fact]
	public void PlayerInZoneFiresZoneObjectEnterAndExit ()
	{
		GameObject zoneGo = Make("Zone", null, typeof(BoxCollider));
		zoneGo.GetComponent<BoxCollider>().size = Vector3.one * 4;
		Counter lamp = Make("Lamp", zoneGo.transform, typeof(Counter)).GetComponent<Counter>();
		Zone zone = zoneGo.AddComponent<Zone>();
		GameObject wideGo = Make("Wide", null, typeof(BoxCollider));
		wideGo.transform.position = new Vector3(0, 0, 7.25f);
		wideGo.GetComponent<BoxCollider>().size = new Vector3(4, 4, 9.5f);
		Zone wide = wideGo.AddComponent<Zone>();
		wide.members.Add(lamp);
		zoneGo.GetComponent<Collider>().isTrigger = wideGo.GetComponent<Collider>().isTrigger = true;
		PlayMakerFSM fsm = zoneGo.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("A").AddTransition("TriggerEnter", "B");
		fsm.Fsm.AddState("B").AddTransition("TriggerEnter", "C");
		fsm.Fsm.AddState("C");
		zoneGo.AddComponent<FSM_Event_Zone>().fsmLogic = fsm;
		GameObject rock = Make("Rock", null, typeof(BoxCollider)), player = Make("Player", null, typeof(BoxCollider));
		rock.transform.position = player.transform.position = new Vector3(0, 0, 30);
		player.layer = LayerMask.NameToLayer("Player");
		Engine.Frame();

		rock.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Equal(0, lamp.enters);
		Assert.Equal("B", fsm.Fsm.ActiveStateName);
		player.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Equal(1, lamp.enters);
		Assert.Contains(zone, Zone.Active);
		Assert.Equal("C", fsm.Fsm.ActiveStateName);
		player.transform.position = new Vector3(0, 0, 2.25f);
		Engine.Frame();
		player.transform.position = new Vector3(0, 0, 8);
		Engine.Frame();
		Assert.Equal(0, lamp.exits);
		Assert.DoesNotContain(zone, Zone.Active);
		Assert.Contains(wide, Zone.Active);
		player.transform.position = new Vector3(0, 0, 30);
		Engine.Frame();
		Assert.Equal(1, lamp.enters);
		Assert.Equal(1, lamp.exits);
	}

	/// <summary>
	/// J39: in an FSM, GenerateFloor builds a floor whose path has its pathSize, FSM_DungeonEvent brings the end of
	/// generation, and GetCurrentRoom with GetRoomCapState find the start cap.
	/// </summary>
	[Fact]
	public void GenerateFloorActionBuildsPathOfItsSizeAndFindsStartCap ()
	{
		Dungeon();
		PlayMakerFSM fsm = new GameObject("Brain").AddComponent<PlayMakerFSM>();
		FsmGameObject current = new FsmGameObject();
		fsm.Fsm.AddState("Generate", new GenerateFloor { pathSize = 3 }).AddTransition("DONE", "Check");
		fsm.Fsm.AddState("Check", new GetCurrentRoom { gameObject = current }, new GetRoomCapState { gameObject = At(current),
			startCapEvent = new FsmEvent("START"), endCapEvent = new FsmEvent("END"), noCapEvent = new FsmEvent("NONE") }).AddTransition("START", "Start");
		fsm.Fsm.AddState("Start");
		Wake<FSM_DungeonEvent>(new GameObject("OnFloor"), e => { e.type = FSM_DungeonEvent.Type.FloorGenerationComplete; e.fsm = fsm; e.eventName = "DONE"; });
		Engine.Frame(100);
		Assert.Equal("Start", fsm.Fsm.ActiveStateName);
		AssertFloor(Floor.Singleton, 3);
		Assert.Same(Floor.Singleton.rooms[0].gameObject, current.Value);
	}

	/// <summary>
	/// J39: the room actions act on their target room: SetCurrentRoom / GetPreviousRoom, end and no-cap branches,
	/// an encounter, cleared state, a room's exits opening with their joined doors only, blocks, visibility by tier
	/// and for all rooms, and the room and floor complete events.
	/// </summary>
	[Fact]
	public void RoomActionsActOnTargetRoomAndItsNeighbours ()
	{
		Dungeon();
		Floor floor = Wake<Floor>(new GameObject("Floor"), f => f.minimapLayers = 1 << 5);
		floor.Generate(2);
		Engine.Frame(40);
		Room start = floor.pathRooms[0], c1 = floor.pathRooms[1], boss = floor.pathRooms[2], c2 = floor.pathRooms[3], end = floor.pathRooms[4];
		int begun = 0, completed = 0, floorDone = 0;
		RoomEncounterEvent.Event_Begain.Subscribe(() => begun++);
		Room.Event_Complete.Subscribe(() => completed++);
		Floor.Event_FloorCompleted.Subscribe(() => floorDone++);
		PlayMakerFSM fsm = new GameObject("Brain").AddComponent<PlayMakerFSM>();
		RoomEncounterEvent fight = new GameObject("Encounter").AddComponent<RoomEncounterEvent>();
		fight.fsm = fsm;
		fight.eventName = "FIGHT";
		FsmGameObject previous = new FsmGameObject();
		FsmBool wasCleared = false;
		FsmEvent endCap = new FsmEvent("END"), noCap = new FsmEvent("NONE");
		fsm.Fsm.AddState("Idle").AddTransition("GO", "Enter");
		fsm.Fsm.AddState("Enter", new SetCurrentRoom { gameObject = At(end.gameObject) }, new GetPreviousRoom { gameObject = previous },
			new GetRoomCapState { gameObject = At(end.gameObject), endCapEvent = endCap, noCapEvent = noCap }).AddTransition("END", "Boss");
		fsm.Fsm.AddState("Boss", new GetRoomCapState { gameObject = At(boss.gameObject), endCapEvent = endCap, noCapEvent = noCap }).AddTransition("NONE", "Fight");
		fsm.Fsm.AddState("Fight", new BeginRoomEncounter { gameObject = At(fight.gameObject) }).AddTransition("FIGHT", "Won");
		fsm.Fsm.AddState("Won", new SetRoomClearedSTate { gameObject = At(boss.gameObject), cleared = true },
			new GetRoomClearedState { gameObject = At(boss.gameObject), cleared = wasCleared },
			new SetRoomExitsState { gameObject = At(boss.gameObject), open = true, exitsType = Exit.ExitType.Occupied },
			new SetRoomBlocksState { gameObject = At(end.gameObject), visible = true, exitsType = Exit.ExitType.Any },
			new SetRoomVisiblity { gameObject = At(boss.gameObject), tierSize = 1, visible = false },
			new SetCurrentRoomComplete(), new SetFloorComplete()).AddTransition("SHOW", "Shown");
		fsm.Fsm.AddState("Shown", new SetRoomVisiblity { tierSize = -1, visible = true });
		Engine.Frame();
		fsm.SendEvent("GO");
		Engine.Frame(30);
		Assert.Equal("Won", fsm.Fsm.ActiveStateName);
		Assert.Same(end, Room.Current);
		Assert.Same(start.gameObject, previous.Value);
		Assert.Equal(1, begun);
		Assert.True(boss.cleared && wasCleared.Value);
		Assert.True(boss.exits.All(e => Door(e) > 2.9f) && Door(c1.JoinedExit(boss)) > 2.9f && Door(c2.JoinedExit(boss)) > 2.9f);
		Assert.True(Door(c1.JoinedExit(start)) == 0 && Door(end.exits[0]) == 0);
		Assert.True(end.exits[0].blocker.enabled);
		Assert.Equal(new[] { true, false, false, false, true }, floor.pathRooms.Select(r => Ground(r).enabled));
		Assert.True(Ground(boss, "Icon").enabled);
		Assert.Equal(1, completed);
		Assert.Equal(1, floorDone);

		fsm.SendEvent("SHOW");
		Assert.True(floor.rooms.All(r => Ground(r).enabled));
		Assert.False(end.exits[0].blocker.enabled);
	}
}
