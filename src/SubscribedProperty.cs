/*
 * Values that publish to their subscription on every set; with onlyOnChange, setting an equal
 * value publishes nothing. The string version compares by content and starts empty rather than
 * null.
 */
using System;

public abstract class SubscribedProperty {
	public bool onlyOnChange = false;
	public Subscription subscription = new Subscription();
}
public class SubscribedBool : SubscribedProperty {
	bool _value = false;
	public bool value {
		get { return _value; }
		set {
			if (onlyOnChange && _value == value) return;
			_value = value;
			subscription.Publish();
		}
	}
	
}
[Serializable()]
public class SubscribedString : SubscribedProperty {
	string _value = System.String.Empty;
	public string value {
		get { return _value; }
		set {
			if (onlyOnChange && _value == value) return;
			_value = value;
			subscription.Publish();
		}
	}
}
