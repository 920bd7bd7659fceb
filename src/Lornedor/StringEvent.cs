/*
 * Adds a string payload to Event. Trigger(string) first delivers the string to its own
 * subscribers, then calls the inherited parameterless Trigger, so plain listeners also fire. Null
 * delegates are ignored.
 */
using UnityEngine;


namespace Lornedor
{
	public class StringEvent : Event
	{
		public delegate void StringDelegate (string data);
		private event StringDelegate _CustomDelegate;

		public void Subscribe (StringDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate += thisDelegate;
	}
	
		public void Unsubscribe (StringDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate -= thisDelegate;
	}
	
		public void Trigger (string data)
	{
		if (_CustomDelegate != null) _CustomDelegate(data);
		Trigger ();
	}
	}
}
