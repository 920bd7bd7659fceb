using UnityEngine;

namespace Lornedor.Timers
{
	/// <summary>
	/// A one-shot timer read from its time layer: enabled from Begin until Reset, done once its
	/// duration has passed; delta is the elapsed share of the duration, 0 to 1.
	/// </summary>
	public class Timer
	{
		private float duration;
		private float startTime;
		private TimeLayer layer;
		
		public Timer () : this(0f, TimeLayer.Layer(0))
		{
		}
		
		public Timer (float duration, TimeLayer layer)
		{
			this.duration = duration;
			this.layer = layer;
		}
		
		public bool enabled { get; private set; }
		
		/// <summary>
		/// False while not enabled, so a timer that was never begun is never done.
		/// </summary>
		public bool done
		{
			get
			{
				return enabled && layer.time - startTime >= duration;
			}
		}
		
		/// <summary>
		/// 0 while not enabled; a zero duration gives 1 at once.
		/// </summary>
		public float delta
		{
			get
			{
				if (!enabled) return 0f;
				if (duration <= 0f) return 1f;
				return Mathf.Clamp01((layer.time - startTime) / duration);
			}
		}
		
		/// <summary>
		/// Restarts the timer from now with its current duration.
		/// </summary>
		public void Begin ()
		{
			startTime = layer.time;
			enabled = true;
		}
		
		public void Begin (float seconds)
		{
			duration = seconds;
			Begin();
		}
		
		public void Reset ()
		{
			enabled = false;
		}
		
		public float Update ()
		{
			return delta;
		}
	}
}
