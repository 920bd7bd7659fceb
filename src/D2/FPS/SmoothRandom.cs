/*
 * Produces smooth, time-driven noise from one lazily created Fractal that all callers share. Each
 * axis samples the same time value with a different second argument, so the three components vary
 * independently.
 */
using UnityEngine;

namespace D2.FPS {
    public class SmoothRandom
{
  static Fractal s_Noise;
  
  public static Vector3 GetVector3 (float speed)
  {
    float x = Time.time * 0.01f * speed;
    
    return new Vector3 (
      Get ().HybridMultifractal (x, 15.73f, 0.58f),
      Get ().HybridMultifractal (x, 63.94f, 0.58f),
      Get ().HybridMultifractal (x, 0.2f, 0.58f));
  }

  public static Vector3 GetVector3Centered (float speed)
  {
    float x = Time.time * 0.01f * speed;
    // Sampling one second earlier and subtracting gives the change over the last second, which
    // stays near zero instead of following the noise level.
    float delay = (Time.time - 1f) * 0.01f * speed;
    
    Vector3 current = new Vector3 (
      Get ().HybridMultifractal (x, 15.73f, 0.58f),
      Get ().HybridMultifractal (x, 63.94f, 0.58f),
      Get ().HybridMultifractal (x, 0.2f, 0.58f));

    Vector3 previous = new Vector3 (
      Get ().HybridMultifractal (delay, 15.73f, 0.58f),
      Get ().HybridMultifractal (delay, 63.94f, 0.58f),
      Get ().HybridMultifractal (delay, 0.2f, 0.58f));

    return (current - previous);
  }

  public static float Get (float speed)
  {
    float x = Time.time * 0.01f * speed;
    // Time is scaled by 0.01 a second time here, so at the same speed this value changes 100 times
    // slower than GetVector3.
    return Get ().HybridMultifractal(x * 0.01f, 15.7f, 0.65f);
  }

  static Fractal Get ()
  {
    if (s_Noise == null)
    {
      s_Noise = new Fractal(1.27f, 2.04f, 8.36f);
    }
    return s_Noise;
  }
}
}
