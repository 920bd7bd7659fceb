/*
 * Replays the attached ParticleSystem on a repeating timer whose length is either the system's
 * duration or a value from Lornedor.Randomize.Float over delayRange. When the timer is done, the
 * system is optionally stopped and cleared, played again, and the timer reset.
 */
using UnityEngine;
using Lornedor.Timers;

[AddComponentMenu("Scripts/TimedPartibleBehavior")]
[RequireComponent(typeof(ParticleSystem))]
public class TimedPartibleBehavior : MonoBehaviour
{
	private ParticleSystem particles;

	public bool recursive = true;
	public bool useDuration = true;
	public bool stopThenStart = false;

	public Vector3 delayRange = new Vector3(1.0f, 2.0f);

	private Timer timer = new Timer();

	void Awake()
	{
		particles = particleSystem;
	}

	void Start()
	{
	}

	void Update()
	{
		if(particles == null)
			return;

		if(!timer.enabled)
			timer.Begin(useDuration ? particles.duration : Lornedor.Randomize.Float(delayRange));

		if(!timer.done)
			return;

		if(stopThenStart)
		{
			particles.Stop(recursive);
			particles.Clear(recursive);
		}
		
		particles.Play(recursive);
		timer.Reset();
	}
}
