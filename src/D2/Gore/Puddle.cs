/*
 * Lays a blood puddle on the ground below its spawn point and calls Return once its particles have
 * died. OnEnable casts a line from 10 units above to 10 below against groundLayers and, on a hit,
 * moves to the hit point, turns by a random angle about its up axis and plays; OnDisable stops,
 * clears and deactivates the particles.
 */
using UnityEngine;
using Lornedor;

namespace D2.Gore
{
	[AddComponentMenu("D2/Gore/Puddle")]
	public class Puddle : GoreObject
	{
		public override GoreType type { get { return GoreType.Puddle; } }

		public ParticleSystem ParticleSystem;
		
		/// <summary>
		/// A mask of 1 selects only layer 0, Unity's Default layer.
		/// </summary>
		public LayerMask groundLayers = 1;

		void Awake()
		{
			if (ParticleSystem == null)
				ParticleSystem = particleSystem;

			eCachedBehaviour_Awake();
		}

		void Update()
		{
			if (ParticleSystem.IsAlive(true))
				return;

			Return();
		}

		void OnEnable ()
		{
			if (ParticleSystem == null)
				return;

			RaycastHit hit;

			var up = Transform.position + Vector3.up * 10;
			var down = Transform.position + Vector3.down * 10;
		
			bool hitSomething = Physics.Linecast(up, down, out hit, groundLayers);

			// With no ground hit the system is never played, so Update finds it dead and returns
			// the puddle.
			if (hitSomething)
			{
				ParticleSystem.gameObject.SetActive(true);
				
				Transform.position = hit.point;
				Transform.Rotate(Vector3.up, Randomize.Float(360));
				
				ParticleSystem.Play(true);
				ParticleSystem.renderer.enabled = true;
			}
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
