/*
 * Adds a bool payload to Event. Trigger(bool) first calls the bool subscribers and then the
 * inherited parameterless ones, so one call reaches both kinds. Null delegates are ignored when
 * subscribing.
 */
using UnityEngine;


namespace Lornedor
{
	public class BoolEvent : Event
	{
		public delegate void BoolDelegate (bool data);
		private event BoolDelegate _CustomDelegate;

		public void Subscribe (BoolDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate += thisDelegate;
	}
	
		public void Unsubscribe (BoolDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate -= thisDelegate;
	}
	
		public void Trigger (bool data)
	{
		if (_CustomDelegate != null) _CustomDelegate(data);
		Trigger ();
	}
	}
}
