/*
 * Base for cached objects that belong to a room: the room setter keeps each Room's objects list in
 * step, the object leaves its room when cached and joins Room.Current when restored.
 */
using UnityEngine;
using Lornedor.Caches;

namespace Lornedor.Dungeons.Random
{
	[AddComponentMenu ("Scripts/RoomObject")]
	public abstract class CachedRoomObject :CachedObject
	{
		Room _room;

		public Room room {
			get { return _room; }
			set {
				if (_room == value)
					return;

				if (_room != null) {
					_room.objects.Remove (this);
				}

				_room = value;

				if (_room != null) {
					_room.objects.Add (this);
				}
			}
		}

		void Awake () {
			CachedRoomObject_Awake ();
		}

		/// <summary>
		/// A subclass that declares its own Awake has to call this to keep the cache subscriptions.
		/// </summary>
		protected void CachedRoomObject_Awake () { 
			eCachedBehaviour_Awake ();
			event_OnCache.Subscribe (Delegate_OnCache);
			event_OnRestore.Subscribe (Delegate_OnRestore);
		}

		void Delegate_OnCache () {
			room = null;
		}

		void Delegate_OnRestore () {
			room = Room.Current;
		}
	}
}
