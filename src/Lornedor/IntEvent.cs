/*
 * Adds an int payload to Event. Trigger(int) passes the value to the int subscribers and then
 * fires the base parameterless event. Null delegates are skipped on subscribe and unsubscribe.
 */
namespace Lornedor
{
	public class IntEvent : Event
	{
		public delegate void IntDelegate (int data);
		private event IntDelegate _CustomDelegate;

		public void Subscribe (IntDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate += thisDelegate;
	}
	
		public void Unsubscribe (IntDelegate thisDelegate)
	{
		if (thisDelegate != null) _CustomDelegate -= thisDelegate;
	}
	
		public void Trigger (int data)
	{
		if (_CustomDelegate != null) _CustomDelegate(data);
		Trigger ();
	}
	}
}
