// Stand-in for UnityEngine's ParticleSystem, ParticleSystemRenderer and ParticleEmitter (engine not available here): no particles are simulated; a system keeps when it plays, emits and is alive, read from the clock.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A particle effect. Played, it emits for duration seconds (until Stop when looping); its particles live
	/// startLifetime seconds after emission ends, unless cleared. playOnAwake plays it when it becomes enabled.
	/// </summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public sealed class ParticleSystem : Component
	{
		public float duration = 5, startLifetime = 5;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		[NonSerialized] private bool playing;
		[NonSerialized] private float playStart, aliveEnd = float.NegativeInfinity;

		private void OnEnable () { if (playOnAwake) Play(false); }

		private ParticleSystem[] Systems (bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }

		/// <summary>When emission ends if stopped now.</summary>
		private float EmitEnd { get { return loop ? Time.time : Math.Min(Time.time, playStart + duration); } }

		/// <summary>Emitting: from Play until Stop when looping, else for duration seconds.</summary>
		public bool isPlaying { get { return playing && (loop || Time.time < playStart + duration); } }

		public void Play (bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren).Where(p => !p.isPlaying))
			{
				p.playing = true;
				p.playStart = Time.time;
			}
		}

		public void Stop (bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren).Where(p => p.playing))
			{
				p.aliveEnd = Math.Max(p.aliveEnd, p.EmitEnd + p.startLifetime);
				p.playing = false;
			}
		}

		/// <summary>Removes the live particles; a system still emitting goes on.</summary>
		public void Clear (bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.aliveEnd = float.NegativeInfinity;
				p.playing = p.isPlaying;
			}
		}

		/// <summary>True while emitting or while emitted particles live.</summary>
		public bool IsAlive (bool withChildren = true)
		{
			return Systems(withChildren).Any(p => (p.playing && Time.time < p.EmitEnd + p.startLifetime) || Time.time < p.aliveEnd);
		}
	}

	/// <summary>
	/// Draws a particle system's particles (nothing is drawn).
	/// </summary>
	public sealed class ParticleSystemRenderer : Renderer { }

	/// <summary>
	/// Legacy particle emitter: whether it is on and emitting.
	/// </summary>
	public sealed class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true;
	}
}
