using UnityEngine;
using System;

namespace Lornedor
{
	/// <summary>
	/// Shapes a 0 to 1 ratio with the chosen easing; every type maps 0 to 0 and 1 to 1.
	/// </summary>
	[Serializable]
	public class Interpolation
	{
		public enum Type
		{
			Linear,
			EaseInSine,
			EaseInCubic,
		}
		
		public Type type = Type.Linear;
		
		public Interpolation ()
		{
		}
		
		public Interpolation (Type type)
		{
			this.type = type;
		}
		
		public float Evaluate01 (float t)
		{
			switch (type)
			{
			case Type.EaseInSine:
				return EaseInSine(0f, 1f, t);
			case Type.EaseInCubic:
				return t * t * t;
			default:
				return t;
			}
		}
		
		/// <summary>
		/// Starts slowly and ends at full speed: start at t 0, end at t 1.
		/// </summary>
		public static float EaseInSine (float start, float end, float t)
		{
			return start + (end - start) * (1f - Mathf.Cos(t * Mathf.PI * 0.5f));
		}
		
		/// <summary>
		/// The inverse of EaseInSine(0, 1, t): gives the t at which the ease reaches value.
		/// </summary>
		public static float EasInSineR (float value)
		{
			return (float)Math.Acos(1f - value) * 2f / Mathf.PI;
		}
	}
}
