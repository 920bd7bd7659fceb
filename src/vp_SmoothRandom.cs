/*
 * Produces smoothly changing pseudo-random values. It samples one lazily created vp_FractalNoise
 * at a point that grows with Time.time times speed, so results drift over time instead of jumping.
 */
using UnityEngine;

public class vp_SmoothRandom
{
	static vp_FractalNoise s_Noise;

	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * 0.01f * speed;

		return new Vector3(
			Get().HybridMultifractal(t, 15.73f, 0.58f),
			Get().HybridMultifractal(t, 63.94f, 0.58f),
			Get().HybridMultifractal(t, 0.2f, 0.58f)
		);
	}

	/// <summary>
	/// Returns the difference between the sample now and the sample one second earlier, so the
	/// result follows how the noise moves rather than its level.
	/// </summary>
	public static Vector3 GetVector3Centered(float speed)
	{
		float t = Time.time * 0.01f * speed;
		float t2 = (Time.time - 1.0f) * 0.01f * speed;

		Vector3 v = new Vector3(
			Get().HybridMultifractal(t, 15.73f, 0.58f),
			Get().HybridMultifractal(t, 63.94f, 0.58f),
			Get().HybridMultifractal(t, 0.2f, 0.58f)
		);
		Vector3 v2 = new Vector3(
			Get().HybridMultifractal(t2, 15.73f, 0.58f),
			Get().HybridMultifractal(t2, 63.94f, 0.58f),
			Get().HybridMultifractal(t2, 0.2f, 0.58f)
		);

		return v - v2;
	}

	public static float Get(float speed)
	{
		float t = Time.time * 0.01f * speed;

		// Time is scaled by 0.01 twice here, so at Time.time 10 and speed 1 the sample point is
		// 0.001 rather than 0.1, a hundred times slower than GetVector3.
		return Get().HybridMultifractal(t * 0.01f, 15.7f, 0.65f);
	}

	static vp_FractalNoise Get()
	{
		// Created on first use and reused by every call.
		return (s_Noise ?? (s_Noise = new vp_FractalNoise(1.27f, 2.04f, 8.36f)));
	}
}
