using UnityEngine;

namespace Lornedor.StateMaps
{
	/// <summary>
	/// Whether the owner's particle systems run. Off stops and clears them (also when only
	/// hidden), leaving emission as it is so a later Play shows them; back on, a system that
	/// emits and plays on awake plays again.
	/// </summary>
	public class ParticlesMap : ComponentMap<ParticleSystem>
	{
		public ParticlesMap (Component owner) : base(owner)
		{
		}
		
		protected override bool GetState (ParticleSystem obj)
		{
			return obj.enableEmission;
		}
		
		protected override void SetState (ParticleSystem obj, bool state)
		{
			if (!state)
			{
				obj.Stop(false);
				obj.Clear(false);
			}
			else if (obj.playOnAwake)
			{
				obj.Play(false);
			}
		}
		
		public override void DisableMinimum ()
		{
			Disable();
		}
	}
}
