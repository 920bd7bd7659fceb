using System;
using UnityEngine;

/// <summary>
/// Base of the eFPS components: a settable Transform, the frame-normalised Delta, and the timers,
/// interpolations and shake payloads they share.
/// </summary>
public abstract class eFPS_Monobehaviour : MonoBehaviour
{
	private Transform _Transform;

	/// <summary>
	/// The transform the component drives; its own transform until a subclass points it elsewhere.
	/// </summary>
	public Transform Transform
	{
		get { return _Transform != null ? _Transform : transform; }
		protected set { _Transform = value; }
	}

	/// <summary>
	/// Time.deltaTime scaled to frames, 1 at 60 frames a second: the eFPS constants are per frame.
	/// </summary>
	public static float Delta
	{
		get { return Time.deltaTime * 60f; }
	}

	/// <summary>
	/// Shows or hides every renderer below the driven transform.
	/// </summary>
	protected bool RenderersEnabled
	{
		set
		{
			foreach (Renderer renderer in Transform.GetComponentsInChildren<Renderer>(true))
			{
				renderer.enabled = value;
			}
		}
	}

	/// <summary>
	/// A one-shot timer read from the game clock: active from Begin until Reset, done once its
	/// duration has passed.
	/// </summary>
	public class Timer
	{
		private float startTime;
		private float duration;
		private bool active;

		public void Begin (float seconds)
		{
			startTime = Time.time;
			duration = seconds;
			active = true;
		}

		public void Reset ()
		{
			active = false;
		}

		public bool isActive { get { return active; } }

		public bool isDone { get { return active && Time.time - startTime >= duration; } }

		/// <summary>
		/// Elapsed share of the duration, 0 to 1.
		/// </summary>
		public float delta { get { return duration <= 0 ? 1 : Mathf.Clamp01((Time.time - startTime) / duration); } }
	}

	/// <summary>
	/// Shapes a 0 to 1 ratio.
	/// </summary>
	[Serializable]
	public class Interpolate
	{
		public enum Type
		{
			Linear,
			EaseInOutSine,
			SineWave
		}

		public Type type;

		public Interpolate (Type type)
		{
			this.type = type;
		}

		/// <summary>
		/// SineWave rises from 0 to 1 at the middle and falls back to 0.
		/// </summary>
		public float Evaluate01 (float t)
		{
			t = Mathf.Clamp01(t);
			switch (type)
			{
			case Type.EaseInOutSine: return 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI);
			case Type.SineWave: return Mathf.Sin(t * Mathf.PI);
			default: return t;
			}
		}
	}

	/// <summary>
	/// A ground shake: magnitude.x jitters sideways, magnitude.y kicks up and down.
	/// </summary>
	public class EarthQuake
	{
		public float duration;
		public Vector2 magnitude = new Vector2(0.2f, 0.2f);
		public float cameraRollFactor = 1f;
		public float weaponShakeFactor = 1f;

		public EarthQuake (float duration)
		{
			this.duration = duration;
		}
	}

	/// <summary>
	/// A nearby blast, scaled by its force: a push, a random roll, a weapon kick and a quake.
	/// </summary>
	public class Bomb
	{
		public Vector3 positionForce;
		public float minRollForce;
		public float maxRollForce;
		public EarthQuake quake;
		public Vector3 weaponPositionForce;
		public Vector3 weaponRotationForce;

		public Bomb (float force)
		{
			positionForce = new Vector3(0, -0.3f, 0) * force;
			minRollForce = 10f * force;
			maxRollForce = 20f * force;
			quake = new EarthQuake(force);
			weaponPositionForce = new Vector3(0, 0, -0.1f) * force;
			weaponRotationForce = new Vector3(-10f, 0, 0) * force;
		}
	}
}
