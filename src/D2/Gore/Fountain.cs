/*
 * Keeps a particle system bursting while enabled. OnEnable activates and plays it and starts a
 * random delay from delayRange; Update replays it only once that delay has elapsed and every
 * particle, children included, has died, then draws a new delay. OnDisable stops and deactivates
 * it.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Timers;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Fountain")]
	public class Fountain : GoreObject
	{
		public override GoreType type { get { return GoreType.Fountain; } }
		
		public ParticleSystem ParticleSystem;
		
		public Vector2 delayRange = new Vector2(0.5f, 2);
		
		public Timer timer = new Timer();
		
		void Awake()
		{
			// Falls back to this object's own particle system when none is assigned.
			if (ParticleSystem == null)
				ParticleSystem = particleSystem;
			
			eCachedBehaviour_Awake();
		}
		
		void Update()
		{
			if (ParticleSystem == null)
				return;
			
			if (!timer.done)
				return;
			
			if (ParticleSystem.IsAlive(true))
				return;
			
			timer.Begin(Randomize.Float(delayRange));
					
			ParticleSystem.Play(true);
		}
		
		void OnEnable()
		{
			if (ParticleSystem == null)
				return;
			
			ParticleSystem.gameObject.SetActive(true);
			
			timer.Begin(Randomize.Float(delayRange));
			
			ParticleSystem.Play(true);
			ParticleSystem.renderer.enabled = true;
		}
		
		void OnDisable()
		{
			if (ParticleSystem == null)
				return;
			
			ParticleSystem.Stop(true);
			
			ParticleSystem.gameObject.SetActive(false);
		}
	}
}
