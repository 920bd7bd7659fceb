/*
 * Builds a dungeon floor over several frames from pooled room prefabs. Generate queues a
 * BatchProcess that keeps the current room aside, returns the old rooms, grows a main path of
 * connector and room pairs from the last placed room, branches side rooms off that path, and
 * finally makes the first room current. Update drives the process and fires
 * Event_GenerationComplete when it ends. A room is placed by pivoting it on one of its exits onto
 * another exit, and it is kept only if its bounds meet no placed room.
 */
using UnityEngine;
using System.Collections.Generic;
using Lornedor.Dungeons.Random;
using Lornedor.Processing;
using D2.Minimaps;
using D2.Inventory.UI;
using Lornedor.StateMaps;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/Floor")]
	public class Floor :MonoBehaviour {
		/// <summary>
		/// Every placed room, in placement order; rooms[0] becomes current at the end.
		/// </summary>
		public List<Room> rooms = new List<Room> ();

		/// <summary>
		/// How many times the branching step walks the whole path.
		/// </summary>
		public int altPasses = 1;

		public List<Room> pathRooms = new List<Room> ();
		public List<Room> altRooms = new List<Room> ();
		public LayerMask minimapLayers = -1;
		/// <summary>
		/// Number of connector and room pairs on the main path, not counting the start room.
		/// </summary>
		public int pathSize = 5;
		public int pathRoomCount;
		/// <summary>
		/// Exits facing within 10 degrees of this world direction are never used as path sources.
		/// </summary>
		Vector3 ignoreDirection = Vector3.back;
		/// <summary>
		/// Next index into pathRooms for the branching step; 2 skips the start room and its first
		/// connector.
		/// </summary>
		int pathIndex = 2;

		BatchProcess generationProcess;

		static Floor _Singleton = null;
		public static Event Event_GenerationComplete = new Event ();
		public static Event Event_FloorCompleted = new Event ();
		/// <summary>
		/// Finds a Floor in the scene, or creates one on a new object named Floor.
		/// </summary>
		public static Floor Singleton {
			get { 
				if (_Singleton == null) {
					_Singleton = FindObjectOfType (typeof(Floor)) as Floor;
					if (_Singleton == null)
						_Singleton = new GameObject ("Floor").AddComponent<Floor> ();
				}

				return _Singleton;
			}
		}

		/// <summary>
		/// Also registers the room with the minimap, so rooms must be placed through here to appear
		/// there.
		/// </summary>
		protected void Add (Room room) {
			rooms.Add (room);
			Minimap.Add (room);
		}

		public bool autoGenerate;

		void Awake () {
			RenderersMap.Object.ignoreLayers = minimapLayers;
			// Disabled so that Update runs only while a generation is in progress; Generate
			// re-enables it.
			enabled = false;

			if (autoGenerate)
				Generate ();
		}

		void Start () {
		
		}

		void Update () {
			// Generate clears autoGenerate, so each setting of the flag starts at most one run.
			if(autoGenerate)
				Generate ();

			if (generationProcess == null)
				return;

			if (generationProcess.Update ())
				return;

			// On finishing, the component turns itself off and drops the process before raising
			// the completion event.
			enabled = false;
			generationProcess = null;
			Event_GenerationComplete.Trigger ();
		}

		void OnDestroy () {
			if (_Singleton == this)
				_Singleton = null;
		}


		public void Generate (int pathSize) {
			this.pathSize = pathSize;
			Generate ();
		}

		int altPass;

		/// <summary>
		/// Resets the counters and queues the steps in order. Exclusion must come before Clear so
		/// the room the player stands in is not returned to the cache, and inclusion after Clear
		/// makes it the first room again.
		/// </summary>
		public void Generate () {
			Debug.Log ("Generating...");
			pathIndex = 2;
			altPass = 0;
			pathRoomCount = 0;
			autoGenerate = false;
			Minimap.Clear ();
			
			generationProcess = new BatchProcess ();
			generationProcess.Add (CurrentRoomExclude, false);
			generationProcess.Add (Clear, false);
			generationProcess.Add (CurrentRoomInclude, false);
			generationProcess.Add (Update_PathGeneration, false);
			generationProcess.Add (Update_AlternativeGeneration, false);
			generationProcess.Add (SetCurrentRoom, false);

			enabled = true;
		}

		/// <summary>
		/// Places one connector and one room per call and returns false so that it is called again;
		/// it returns true once pathRoomCount reaches pathSize.
		/// </summary>
		bool Update_PathGeneration () {
			if (pathRoomCount >= pathSize)
				return true;

			Room source = null;

			// The path always grows from the most recently placed room.
			if (source == null && rooms.Count > 0)
				source = rooms [rooms.Count - 1];

			if (source == null) {
				// On an empty floor, the start room is placed at the origin, taken from cap rooms
				// if any exist and otherwise from normal rooms.
				Room.Type type = Room.Type.Room;
				if (Room.AvailableOfType (Room.Type.Cap).Count > 0)
					type = Room.Type.Cap;

				source = Room.RetrieveType (type);
				if (source == null) {
					Debug.Log ("No Rooms available");
					// Clearing generationProcess abandons the remaining steps.
					generationProcess = null;
					return false;
				}

				source.Transform.position = Vector3.zero;
				source.Transform.rotation = Quaternion.identity;
				ignoreDirection = Vector3.back;
				Add (source);
				pathRooms.Add (source);
				source.isStart = true;
				source.Restore ();
				Chest.GenerateChildren (source);
			}
			else {

			}

			if (source == null) {
				Debug.Log ("No Source Available");
				return true;
			}

			Room bridge = null;
			bridge = Room.RetrieveType (Room.Type.Connector);
			if (bridge == null) {
				generationProcess = null;
				return false;
			}

			bridge.Restore ();
			// Assumes each connector has at least two vacant exits; the shuffle picks which one
			// joins the source and which one the new room.
			List<Exit> bridgeVacant = new List<Exit> (bridge.VacantExits ());
			Randomizations.Shuffle (bridgeVacant);
			Exit bridgeEntry = bridgeVacant [0];
			Exit bridgeExit = bridgeVacant [1];

			List<Exit> sourceVacant = new List<Exit> (source.VacantExits (ignoreDirection));
			Randomizations.Shuffle (sourceVacant);

			Room.Type roomType = Room.Type.Room;

			// With pathSize 5, calls with pathRoomCount 0 to 2 add normal rooms, 3 adds a boss
			// room and 4 a cap, each only when such prefabs exist.
			if (pathRoomCount == pathSize - 1 && Room.AvailableOfType (Room.Type.Cap).Count > 0) {
				roomType = Room.Type.Cap;
			}

			if (pathRoomCount == pathSize - 2 && Room.AvailableOfType (Room.Type.Boss).Count > 0) {
				roomType = Room.Type.Boss;
			}

			List<Room> candidates = new List<Room> (Room.AvailableOfType (roomType));
			Randomizations.Shuffle (candidates);

			// Tries every source exit against every candidate prefab and every candidate exit
			// until one placement fits.
			foreach (Exit exit in sourceVacant) {
				foreach (Room candidateLink in candidates) {
					Room candidate = Room.Retrieve (candidateLink);
					candidate.Restore ();
					List<Exit> candidateVacant = new List<Exit> (candidate.VacantExits ());
					Randomizations.Shuffle (candidateVacant);
					foreach (Exit candidateExit in candidateVacant) {                     
						// Pivots the connector on bridgeEntry and moves that pivot onto the source
						// exit, so the two doorways meet facing each other; the candidate is then
						// placed the same way on bridgeExit.
						bridge.EntryRetrieve (bridgeEntry);
						bridge.EntryPosition (exit.Transform.position, exit.Transform.rotation);
						bridge.EntryReturn ();
						
						candidate.EntryRetrieve (candidateExit);
						candidate.EntryPosition (bridgeExit.Transform.position, bridgeExit.Transform.rotation);
						candidate.EntryReturn ();


						bool overlaps = false;
						foreach (Room room in rooms) {
							// The connector may touch the source room it joins, but the new room
							// may touch no placed room. The connector is not in rooms yet, so the
							// new room may touch it.
							if (room != source && room.bounds.Intersects (bridge.bounds)) {
								overlaps = true;
								break;
							}
							if (room.bounds.Intersects (candidate.bounds)) {
								overlaps = true;
								break;
							}

						}

						if (!overlaps) {
							Add (bridge);
							pathRooms.Add (bridge);
							Chest.GenerateChildren (bridge);
							Add (candidate);
							pathRooms.Add (candidate);
							Chest.GenerateChildren (candidate);
							if(candidate.type == Room.Type.Cap) candidate.isStart = false;
							// Links both sides of both joints so that OccupiedExits and JoinedExit
							// can walk between the rooms.
							exit.attachedRoom = bridge;
							bridgeEntry.attachedRoom = source;
							bridgeExit.attachedRoom = candidate;
							candidateExit.attachedRoom = bridge;
							pathRoomCount++;
							return false;
						}
					}
					// A candidate that fit nowhere goes back to the cache before the next prefab
					// is tried.
					candidate.Return ();
				}
			}

			// When nothing fit, Debug.Break pauses the editor and Generate restarts the whole
			// floor with a fresh process.
			bridge.Return ();
			Debug.Log ("Nothing fit");
			Debug.Break ();
			Generate ();

			return false;
		}

		/// <summary>
		/// Branches one side room off pathRooms[pathIndex] per successful call. It stays on the
		/// same path room until none of its exits yields a fit, then moves on. After reaching the
		/// end it starts again at 2 until altPasses walks are done; with altPasses 1, the first
		/// time the end is reached it returns true.
		/// </summary>
		bool Update_AlternativeGeneration () {
			if (pathIndex >= pathRooms.Count) {
				altPass++;
				if (altPass >= altPasses)
					return true;

				pathIndex = 2;
			}

			if (pathRooms.Count == 0)
				return true;

			Room pathRoom = pathRooms [pathIndex];
			List<Exit> pathExits = new List<Exit> (pathRoom.VacantExits (ignoreDirection));
			Randomizations.Shuffle (pathExits);

			List<Room> candidates = new List<Room> (Room.AvailableOfType (Room.Type.Room));
			Randomizations.Shuffle (candidates);

			foreach (Exit pathExit in pathExits) {
				// Skips an exit when Randomize.Float(1) is below 0.1, which leaves some exits
				// empty.
				if (Randomize.Float (1) < 0.1f)
					continue;
				Room bridge = null;
				bridge = Room.RetrieveType (Room.Type.Connector);
				// Without a connector, only this exit is skipped rather than the whole step.
				if (bridge == null)
					continue;
				bridge.Restore ();
				List<Exit> bridgeVacant = new List<Exit> (bridge.VacantExits ());
				Randomizations.Shuffle (bridgeVacant);
				Exit bridgeEntry = bridgeVacant [0];
				Exit bridgeExit = bridgeVacant [1];

				foreach (Room candidateLink in candidates) {
					Room candidate = Room.Retrieve (candidateLink);
					candidate.Restore ();
					
					List<Exit> candidateVacant = new List<Exit> (candidate.VacantExits ());
					Randomizations.Shuffle (candidateVacant);
					foreach (Exit candidateExit in candidateVacant) {                     
						bridge.EntryRetrieve (bridgeEntry);
						bridge.EntryPosition (pathExit.Transform.position, pathExit.Transform.rotation);
						bridge.EntryReturn ();
						
						candidate.EntryRetrieve (candidateExit);
						candidate.EntryPosition (bridgeExit.Transform.position, bridgeExit.Transform.rotation);
						candidate.EntryReturn ();


						bool overlaps = false;
						foreach (Room room in rooms) {
							if (room != pathRoom && room.bounds.Intersects (bridge.bounds)) {
								overlaps = true;
								break;
							}
							if (room.bounds.Intersects (candidate.bounds)) {
								overlaps = true;
								break;
							}
						}


						if (!overlaps) {
							Add (bridge);
							altRooms.Add (bridge);
							Chest.GenerateChildren (bridge);
							Add (candidate);
							altRooms.Add (candidate);
							Chest.GenerateChildren (candidate);
							pathExit.attachedRoom = bridge;
							bridgeEntry.attachedRoom = pathRoom;
							bridgeExit.attachedRoom = candidate;
							candidateExit.attachedRoom = bridge;
							
							return false;
						}
					}
					candidate.Return ();
				}
				bridge.Return ();
			}

			pathIndex++;

			return false;
		}

		/// <summary>
		/// Returns every placed room to the cache, and returns true so it runs as a one-shot step.
		/// </summary>
		public bool Clear () {
			foreach (Room room in rooms) {
				room.Return ();
			}

			rooms.Clear ();
			pathRooms.Clear ();
			altRooms.Clear ();

			pathIndex = 2;
			return true;
		}

		/// <summary>
		/// Keeps the current room out of Clear: marks it as start, detaches its exits and drops it
		/// from the lists.
		/// </summary>
		bool CurrentRoomExclude () {
			if (Room.Current == null)
				return true;

			Room.Current.isStart = true;

			foreach (Exit exit in Room.Current.exits) {
				exit.attachedRoom = null;
			}

			rooms.Remove (Room.Current);
			pathRooms.Remove (Room.Current);

			return true;
		}

		bool CurrentRoomInclude () {
			if (Room.Current == null)
				return true;

			Add (Room.Current);
			pathRooms.Add (Room.Current);
			// Path sources then avoid exits that face against the current room's forward
			// direction.
			ignoreDirection = Room.Current.transform.TransformDirection (Vector3.forward) * -1;

			return true;
		}

		bool SetCurrentRoom () {
			// Setting null first forces the setter to run even when rooms[0] is already current,
			// so Activate and Event_CurrentChanged fire again.
			Room.Current = null;
			Room.Current = rooms [0];
			
			return true;
		}
	}
}
