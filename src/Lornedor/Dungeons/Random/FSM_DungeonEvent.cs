/*
 * Lets a PlayMaker event source listen to one of the static dungeon events, chosen by type and
 * exposed through subscribedEvent.
 */
using UnityEngine;
using Lornedor.Dungeons.Random;
using Lornedor.Playmaker;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/FSM/Events/Dungeon")]
	public class FSM_DungeonEvent : FSM_SubscribedEvent {
		public enum Type {
			CurrentRoomChanged,
			FloorGenerationComplete,
			RoomComplete,
			EncounterBegain,
			FloorCompleted
		}
		public Type type;
		Event _subscribedEvent;

		/// <summary>
		/// The event is picked once here, so changing type later has no effect, and subscribedEvent
		/// is null before Awake.
		/// </summary>
		void Awake () {
			switch (type) {
			case Type.CurrentRoomChanged:
				_subscribedEvent = Room.Event_CurrentChanged;
				break;
			case Type.FloorGenerationComplete:
				_subscribedEvent = Floor.Event_GenerationComplete;
				break;
			case Type.RoomComplete:
				_subscribedEvent = Room.Event_Complete;
				break;
			case Type.EncounterBegain:
				_subscribedEvent = RoomEncounterEvent.Event_Begain;
				break;
			case Type.FloorCompleted:
				_subscribedEvent = Floor.Event_FloorCompleted;
				break;
			}
		}

		public override Event subscribedEvent { get { return _subscribedEvent; } }
	}
}
