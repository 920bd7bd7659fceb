/*
 * Wraps a parameterless C# event. Subscribe and Unsubscribe ignore null delegates, and Trigger
 * invokes every registered subscriber or does nothing when none are registered.
 */
using UnityEngine;

namespace Lornedor
{
	public class Event
	{
		public delegate void Delegate ();
		private event Delegate _Delegate;
		
		public void Subscribe (Delegate thisDelegate)
	{
		if (thisDelegate != null) _Delegate += thisDelegate;
	}
	
		public void Unsubscribe (Delegate thisDelegate)
	{
		if (thisDelegate != null) _Delegate -= thisDelegate;
	}
	
		public void Trigger ()
	{
		if (_Delegate!= null) _Delegate ();
	}
	}
}
