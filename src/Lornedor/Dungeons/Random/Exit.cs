/*
 * Doorway between two rooms: owner is the room holding it, and attachedRoom is the room linked
 * through it, or null when vacant. Opening or closing fires the matching event, runs the door
 * tween and plays any audio. It then mirrors the change on the exit of the attached room that
 * points back at owner. Blocking toggles the blocker renderer and fires the block events.
 */
using Lornedor;
using UnityEngine;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/Exit")]
	public class Exit : eMonobehaviour {
		public enum ExitType {
			Any,
			Vacant,
			Occupied
		}

		public Room attachedRoom;
		public Room owner;
		public Renderer blocker;
		public SimpleTween doorTween;

		public Event event_Open = new Event ();
		public Event event_Close = new Event ();
		public Event event_Block = new Event ();
		public Event event_Unblock = new Event ();
		
		public Vector3 Direction (Room room) { return Transform.TransformDirection (Vector3.forward); }

		public void Open () { SetOpen (true); }
		public void Close () { SetOpen (false); }
		public void SetOpen (bool open) { SetOpen (open, true); }

		public void SetOpen (bool open, bool recursive) {
			if (open) {
				event_Open.Trigger ();
				if (doorTween != null)
					doorTween.Execute ("Open");
			}
			else {
				event_Close.Trigger ();
				if (doorTween != null)
					doorTween.Execute ("Close");
			}
			
			if (AudioSource != null)
				AudioSource.Play ();
			

			// The mirrored call passes false, so the two exits don't keep calling each other.
			if(!recursive)
				return;
			
			if (attachedRoom != null) {
				Exit exit = attachedRoom.JoinedExit (owner);
				if (exit != null)
					exit.SetOpen (open, false);
			}
		}

		public void Block () { SetBlock (true); }
		public void Unblock () { SetBlock (false); }
		public void SetBlock (bool blocked) {
			// With no blocker, neither the renderer nor the block events change.
			if (blocker == null)
				return;

			blocker.enabled = blocked;

			if (blocked)
				event_Block.Trigger ();
			else
				event_Unblock.Trigger ();
		}
	}
}
