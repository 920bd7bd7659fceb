/*
 * Starts a timer of recacheTime seconds each time the object is enabled and resets it on disable.
 * Once the timer is done, Update calls Return every frame.
 */
using UnityEngine;
using Lornedor.Caches;
using Lornedor.Timers;

[AddComponentMenu("Scripts/eFPS_Shell")]
public class eFPS_Shell : CachedObject 
{
	public float recacheTime = 1f;
	private Timer timer = new Timer();
	
	private void OnEnable ()
	{
		timer.Begin(recacheTime);
	}
	
	private void OnDisable ()
	{
		timer.Reset();
	}

	private void Update ()
	{
		if(!timer.done)
			return;
			
		Return();
	}
}
