/*
 * A trigger volume that becomes active while an object on the Player layer is inside it, and tells
 * its member ZoneObjects of each change. Members are the child ZoneObjects plus any assigned in
 * the inspector. The static Active list holds every zone currently entered, and disabling the zone
 * exits it.
 */
using UnityEngine;
using System.Collections.Generic;

using D2.Zones;

using Lornedor;

namespace D2.Zones
{
	[AddComponentMenu("D2/Zones/Zone")]
	public class Zone : MonoBehaviour
	{
		#region Static

		public static List<Zone> Active = new List<Zone>();

		#endregion
		

		public List<ZoneObject> members = new List<ZoneObject>();
		
		private bool _isActive;
		private int reactiveLayer = 1;


		void Awake()
		{
			// NameToLayer returns -1 when no Player layer exists, and then no collider ever
			// matches.
			reactiveLayer = LayerMask.NameToLayer("Player");
			
			ZoneObject[] stuffs = GetComponentsInChildren<ZoneObject>();
			members.AddRange(stuffs);
		}
		
		void OnDisable()
		{
			Exit();
		}

		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.layer != reactiveLayer) return;
			
			Enter();
		}
		
		void OnTriggerExit(Collider other)
		{
			if(other.gameObject.layer != reactiveLayer) return;
			
			Exit();
		}
		
		void OnDrawGizmosSelected()
		{
			// In edit mode every ZoneObject in the scene is drawn red first, so that members then
			// overdraw in blue.
			if(!Application.isPlaying)
			{
				ZoneObject[] stuffs = FindObjectsOfType(typeof(ZoneObject)) as ZoneObject[];
				
				foreach(ZoneObject item in stuffs)
					item.Draw(Color.red);
			}
			
			
			
			ZoneObject[] inside = GetComponentsInChildren<ZoneObject>();
			
			foreach(ZoneObject item in inside)
				item.Draw(Color.blue);
			
			foreach(ZoneObject item in members)
				item.Draw(Color.blue);
		}
		
		
		/// <summary>
		/// Notifies members of each change; Enter and Exit go through it.
		/// </summary>
		public bool isActive {
			get { return _isActive; }
			set 
			{
				if(_isActive == value) return;
				
				_isActive = value;
				
				foreach(ZoneObject item in members)
					item.ZoneEvent(this, _isActive);
			}
		}
		
		private void Enter()
		{
			if(_isActive) return;
			
			isActive = true;
			
			// Members are notified before this zone joins Active.
			Active.Add(this);
		}
		

		private void Exit()
		{
			// Leaving Active before notifying means members that react to the change already see
			// this zone removed.
			if(!_isActive) return;
			
			Active.Remove(this);
			
			isActive = false;
		}
	}
}
