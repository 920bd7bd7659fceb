/*
 * Collider trigger that makes its room current when something enters it; Room.Awake fills in room.
 */
using UnityEngine;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/Room Trigger")]
	[RequireComponent(typeof(Collider))]
	public class RoomTrigger :MonoBehaviour {
		public Room room;

		void OnTriggerEnter () {
			if (room == null)
				return;

			Room.Current = room;
		}
	}
}
