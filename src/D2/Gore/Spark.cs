/*
 * Plays a one-shot spark burst and calls Return once every particle, children included, is gone.
 * OnEnable activates the particle object and rearms hasFired; the first Update then plays it.
 */
using UnityEngine;
using Lornedor;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Spark")]
	public class Spark : GoreObject
	{
		public override GoreType type { get { return GoreType.Spark; } }

		public ParticleSystem ParticleSystem;

		bool hasFired;

		void Awake()
		{
			if (ParticleSystem == null)
				ParticleSystem = particleSystem;

			eCachedBehaviour_Awake();
		}

		void Update()
		{
			if (!hasFired)
			{
				ParticleSystem.Play(true);
				ParticleSystem.renderer.enabled = true;
				hasFired = true;
				// Returning here keeps the frame that started playback from also testing IsAlive.
				return;
			}
			
			if (ParticleSystem.IsAlive(true))
				return;
			
			Return();
		}

		void OnEnable ()
		{
			ParticleSystem.gameObject.SetActive(true);
			
			hasFired = false;
		}
		
		void OnDisable()
		{
			if (ParticleSystem == null)
				return;
			
			ParticleSystem.Stop(true);
			ParticleSystem.Clear(true);
			
			ParticleSystem.gameObject.SetActive(false);
		}
	}
}
