/*
 * FSM event whose Begin fires this component's own trigger and then the static Event_Begain shared
 * by all encounters.
 */
using UnityEngine;
using Lornedor.Playmaker;

namespace Lornedor.Dungeons.Random {
	[AddComponentMenu ("Lornedor/Dungeons/Random/FSM/Encounter Event")]
	public class RoomEncounterEvent : FSM_Event {
		public static Event Event_Begain = new Event ();

		public void Begin () {
			Trigger ();
			Event_Begain.Trigger ();
		}
	}
}
