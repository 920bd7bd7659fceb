namespace D2.FPS
{
	/// <summary>
	/// The smooth fractal noise behind SmoothRandom: vp_FractalNoise's hybrid multifractal under this
	/// name, so both give the same values for the same settings.
	/// </summary>
	public class Fractal : vp_FractalNoise
	{
		public Fractal(float h, float lacunarity, float octaves) : base(h, lacunarity, octaves)
		{
		}
	}
}
