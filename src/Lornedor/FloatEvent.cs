/*
 * Adds a float payload to Event. Trigger(float) calls the float subscribers with the value and
 * then the parameterless subscribers of the base class. Null delegates are never added or removed.
 */
using UnityEngine;

namespace Lornedor
{
	public class FloatEvent : Event
	{
		public delegate void FloatDelegate (float data);
		private event FloatDelegate _CustomDelegate;

		public void Subscribe (FloatDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate += thisDelegate;
	}
	
		public void Unsubscribe (FloatDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate -= thisDelegate;
	}
	
		public void Trigger (float data)
	{
		if (_CustomDelegate != null) _CustomDelegate(data);
		Trigger ();
	}
	}
}
