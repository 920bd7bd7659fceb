// Stand-in for UFPS's vp_FractalNoise (asset not available here): smooth, repeatable 2D fractal noise.
using UnityEngine;

/// <summary>
/// Hybrid multifractal sum of octaves of 2D gradient noise with a fixed permutation.
/// </summary>
public class vp_FractalNoise
{
	private readonly float[] exponents;
	private readonly float lacunarity, octaves;
	private static readonly int[] perm = Permutation();

	public vp_FractalNoise (float h, float lacunarity, float octaves)
	{
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		exponents = new float[(int)octaves + 1];
		float frequency = 1;
		for (int i = 0; i < exponents.Length; i++)
		{
			exponents[i] = Mathf.Pow(frequency, -h);
			frequency *= lacunarity;
		}
	}

	private static int[] Permutation ()
	{
		System.Random random = new System.Random(1);
		int[] p = new int[512];
		for (int i = 0; i < 256; i++) p[i] = i;
		for (int i = 255; i > 0; i--) { int j = random.Next(i + 1); int t = p[i]; p[i] = p[j]; p[j] = t; }
		for (int i = 0; i < 256; i++) p[i + 256] = p[i];
		return p;
	}

	private static float Grad (int hash, float x, float y)
	{
		switch (hash & 3) { case 0: return x + y; case 1: return -x + y; case 2: return x - y; default: return -x - y; }
	}

	private static float Fade (float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

	/// <summary>
	/// Gradient noise in -1..1, continuous in x and y.
	/// </summary>
	public static float Noise (float x, float y)
	{
		int xi = Mathf.FloorToInt(x) & 255, yi = Mathf.FloorToInt(y) & 255;
		x -= Mathf.Floor(x);
		y -= Mathf.Floor(y);
		float u = Fade(x), v = Fade(y);
		int a = perm[xi] + yi, b = perm[xi + 1] + yi;
		return Mathf.Lerp(Mathf.Lerp(Grad(perm[a], x, y), Grad(perm[b], x - 1, y), u),
			Mathf.Lerp(Grad(perm[a + 1], x, y - 1), Grad(perm[b + 1], x - 1, y - 1), u), v);
	}

	public float HybridMultifractal (float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity;
		y *= lacunarity;
		int i = 1;
		for (; i < (int)octaves; i++)
		{
			weight = Mathf.Min(weight, 1);
			float signal = (Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity;
			y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		if (remainder > 0) result += remainder * Noise(x, y) * exponents[i];
		return result;
	}
}
