/*
 * Binds a PlayMaker event source to the open, close, block or unblock event of an Exit, falling
 * back to an Exit on the same object.
 */
using UnityEngine;
using Lornedor.Playmaker;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/FSM/Events/Exit")]
	public class FSM_ExitEvent : FSM_SubscribedEvent {
		public enum Type {
			OnOpen,
			OnClose,
			OnBlock,
			OnUnblock
		}

		public Type type;
		public Exit exit;
		/// <summary>
		/// Starts as a fresh Event so that subscribedEvent is not null when no Exit is found,
		/// though that event is not tied to any exit.
		/// </summary>
		Event _subscribedEvent = new Event ();

		void Awake () {
			if (exit == null)
				exit = GetComponent<Exit> ();

			if (exit == null)
				return;

			switch (type) {
			case Type.OnOpen:
				_subscribedEvent = exit.event_Open;
				break;
			case Type.OnClose:
				_subscribedEvent = exit.event_Close;
				break;
			case Type.OnBlock:
				_subscribedEvent = exit.event_Block;
				break;
			case Type.OnUnblock:
				_subscribedEvent = exit.event_Unblock;
				break;
			}
		}

		public override Event subscribedEvent { get { return _subscribedEvent; } }
	}
}
