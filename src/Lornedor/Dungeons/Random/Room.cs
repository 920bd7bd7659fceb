/*
 * Room placed by the floor generator and kept in an asset cache. Awake gathers the room's exits,
 * map and triggers, and registers auto-cached instances in AvailablePrefabs by type, the pool that
 * RetrieveType and Retrieve draw from. The static Current setter moves the active map between
 * rooms and raises Event_CurrentChanged. Rooms are positioned through the EntryRetrieve,
 * EntryPosition and EntryReturn sequence. Visibility and exit state spread to neighbours through
 * exits whose attachedRoom is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Lornedor.Caches;
using Lornedor.Dungeons;
using Lornedor.Dungeons.Random;
using Lornedor.Navigation;
using Lornedor.Processing;

namespace Lornedor.Dungeons.Random
{
	[AddComponentMenu ("Lornedor/Dungeons/Random/Room")]
	[RequireComponent (typeof(BoxCollider))]
	public class Room :CachedObject
	{
		public enum Type {
			Room,
			Connector,
			Cap,
			Boss,
		}

		public Type type;
		public Transform entry;
		public Map map;
		public bool cleared;
		public bool isStart;

		private Transform roomParent;
		private Transform entryParent;
		private Exit entrance;
		
		/// <summary>
		/// Cached objects currently in this room, kept in step by CachedRoomObject.room.
		/// </summary>
		[NonSerialized] public List<CachedRoomObject> objects = new List<CachedRoomObject> ();
		public Exit[] exits = new Exit[0];
		
		/// <summary>
		/// World bounds of the required BoxCollider, used for the floor's overlap test.
		/// </summary>
		public Bounds bounds { get { return collider.bounds; } }
		
		public static Event Event_Complete = new Event ();

		private static Room _Current = null;
		public static Event Event_CurrentChanged = new Event ();

		public static Room Previous = null;
		/// <summary>
		/// Prefab pool for each room type; rooms with autoCached set add themselves here in Awake.
		/// </summary>
		public static Dictionary<Type, List<Room>> AvailablePrefabs = new Dictionary <Type, List<Room>> ();


		public static Room Current {
			get { return _Current; } 
			set {
				if (_Current == value)
					return;
				
				// Clears the map before switching. The new room's Activate sets it again, so it
				// stays null when Current becomes null.
				Map.Current = null;
				
				Previous = _Current;
				if (Previous != null)
					Previous.Deactivate ();
				
				_Current = value;
				if (_Current != null)
					_Current.Activate ();
				
				Event_CurrentChanged.Trigger ();
			}
		}

		public void Activate () {
			Map.Current = map;
		}

		public void Deactivate () {
		}

		void Awake () {
			if (map == null) {
				map = GetComponentInChildren<Map> ();
			}

			event_OnCache.Subscribe (RoomOnCache);
			
			exits = GetComponentsInChildren<Exit> ();
			foreach (Exit exit in exits) {
				exit.owner = this;
			}
			
			eCachedBehaviour_Awake ();
			
			entry = Transform.CreateChild ("Entry");
			
			if (autoCached) {
				if (!AvailablePrefabs.ContainsKey (type))
					AvailablePrefabs.Add (type, new List<Room> ());
				
				AvailablePrefabs [type].Add (this);
			}

			RoomTrigger[] triggers = GetComponentsInChildren <RoomTrigger> ();
			foreach (RoomTrigger trigger in triggers) {
				trigger.room = this;
			}
		}
		
		void Start () {
		}

		void OnDestroy () {
			if (isPrefabReference)
				AvailablePrefabs [type].Remove (this);
		}

		void OnDrawGizmosSelected() {
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(bounds.center, bounds.size);
		}

		/// <summary>
		/// Runs when the room goes into the cache: detaches its exits, returns its objects and
		/// resets cleared.
		/// </summary>
		public void RoomOnCache () {
			for (int i = 0; i < exits.Length; i++) {
				exits [i].attachedRoom = null;
			}
			
			// Copied and cleared first because each Return sets the object's room to null, which
			// would remove it from objects during the loop.
			CachedRoomObject[] cachedObjects = objects.ToArray ();
			objects.Clear ();
			foreach (CachedRoomObject robject in cachedObjects) {
				robject.Return ();
			}
			
			cleared = false;
		}
		
		public void EntryRetrieve () { EntryRetrieve (null); }
		/// <summary>
		/// Uses the given exit, or a random vacant one. If that leaves no exit, nothing moves, and
		/// EntryPosition and EntryReturn do nothing.
		/// </summary>
		public void EntryRetrieve (Exit entrance) {
			this.entrance = entrance == null ? Randomizations.Random (VacantExits ()) : entrance;

			if (this.entrance == null)
				return;

			roomParent = Transform.parent;
			entryParent = entry.parent;
			entry.position = this.entrance.Transform.position;
			entry.rotation = this.entrance.Transform.rotation;
			// Turned 180 degrees so that placing the pivot on another exit's transform makes the
			// two doorways face each other.
			entry.Rotate (Vector3.up, 180, Space.World);
			entry.parent = null;
			// The room hangs from the detached pivot until EntryReturn, so EntryPosition moves the
			// whole room.
			Transform.parent = entry;
		}
		
		public void EntryPosition (Vector3 position, Quaternion rotation) {
			if (entrance == null)
				return;

			entry.position = position;
			entry.rotation = rotation;
		}
		
		public void EntryReturn () {
			if (entrance == null)
				return;

			Transform.parent = roomParent;
			entry.parent = entryParent;
		}

		/// <summary>
		/// True restores the cached object; false disables it.
		/// </summary>
		public bool isVisible { set { if (value) Restore (); else Disable (); } }

		public void Show () { Show (0); }
		public void Hide () { Hide (0); }

		/// <summary>
		/// recursive is the depth through occupied exits. In a generated floor, 1 also shows the
		/// connectors next to this room and 2 reaches the rooms past them.
		/// </summary>
		public void Show (int recursive) {
			isVisible = true;

			if (recursive <= 0)
				return;

			Exit[] exits = OccupiedExits ();
			foreach (Exit exit in exits) {
				exit.attachedRoom.Show (recursive - 1);
			}
		}

		public void Hide (int recursive) {
			isVisible = false;
			
			if (recursive <= 0)
				return;
			
			Exit[] exits = OccupiedExits ();
			foreach (Exit exit in exits) {
				exit.attachedRoom.Hide (recursive - 1);
			}
		}

		public void SetVisiblity (bool visible, int recursive) {
			isVisible = visible;
			// Occupied exits are unblocked and vacant ones blocked at every depth, before
			// recursing.
			SetExitsBlock (Exits (Exit.ExitType.Occupied), false);
			SetExitsBlock (Exits (Exit.ExitType.Vacant), true);

			if (recursive <= 0)
				return;

			Exit[] exits = OccupiedExits ();
			foreach (Exit exit in exits) {
				exit.attachedRoom.SetVisiblity (visible, recursive - 1);
			}
		}

		public Exit[] OccupiedExits () {
			List<Exit> occupiedExits = new List<Exit>();
			for (int i = 0; i < exits.Length; i++) {
				if (exits [i].attachedRoom != null)
					occupiedExits.Add (exits [i]);
			}

			return occupiedExits.ToArray ();
		}
		
		public Exit[] VacantExits () {
			List<Exit> vacantExits = new List<Exit>();
			for (int i = 0; i < exits.Length; i++) {
				if (exits [i].attachedRoom == null)
					vacantExits.Add (exits [i]);
			}

			return vacantExits.ToArray ();
		}

		public Exit[] VacantExits (Vector3 ignoreDirection) {
			List<Exit> vacantExits = new List<Exit>();
			for (int i = 0; i < exits.Length; i++) {
				// Skips exits whose world forward direction lies within 10 degrees of
				// ignoreDirection.
				if ((exits [i].attachedRoom == null) && (Vector3.Angle (exits [i].Direction (this), ignoreDirection) > 10))
					vacantExits.Add (exits [i]);
			}
			
			return vacantExits.ToArray ();
		}

		public Exit[] Exits (Exit.ExitType type) {
			switch (type) {
			case Exit.ExitType.Occupied:
				return OccupiedExits ();
			case Exit.ExitType.Vacant:
				return VacantExits ();
			default:
				// Any returns the exits array itself.
				return exits;
			}
		}

		/// <summary>
		/// Returns the first exit linked to room, or null; Exit.SetOpen uses this to find the
		/// partner door.
		/// </summary>
		public Exit JoinedExit (Room room) {
			foreach (Exit exit in exits) {
				if (exit.attachedRoom == room)
					return exit;
			}

			return null;
		}

		public void SetExitsBlock (Exit[] exits, bool blocked) {
			foreach (Exit exit in exits) {
				exit.SetBlock (blocked);
			}
		}
		
		public void SetExitsOpen (Exit[] exits, bool open) {
			foreach (Exit exit in exits) {
				exit.SetOpen (open);
			}
		}
		
		public static List<Room> AvailableOfType (Type type) {
			if (!AvailablePrefabs.ContainsKey (type))
				return new List<Room> ();
			// Returns the stored list, so a caller that shuffles it must copy it first, as Floor
			// does.
			return AvailablePrefabs [type];
		}
		
		/// <summary>
		/// Gets an instance of a random prefab of the type through the asset cache, or null when
		/// the pool is empty.
		/// </summary>
		public static Room RetrieveType (Type type) {
			List<Room> rooms = AvailableOfType (type);

			Room prefab = Randomizations.Random (rooms);
			
			if (prefab == null)
				return null;

			return (Room)AssetCache.Retrieve (prefab);
		}

		public static Room Retrieve (Room prefab) {
			return (Room)AssetCache.Retrieve (prefab);
		}
	}
}
