// Stand-in for UFPS's vp_Spring (asset not available here), written from the game's calls: a damped spring
// that drives a transform's local position or rotation.
using UnityEngine;

/// <summary>
/// Pulls State towards RestState each FixedUpdate and writes it to the transform.
/// </summary>
public class vp_Spring
{
	public enum TransformType { Position, PositionAdditive, Rotation, RotationAdditive }

	public Vector3 State = Vector3.zero;
	public Vector3 RestState = Vector3.zero;
	public Vector3 Stiffness = new Vector3(0.5f, 0.5f, 0.5f);
	public Vector3 Damping = new Vector3(0.75f, 0.75f, 0.75f);
	public float MinVelocity = 0.0000001f;
	public Vector3 MinState = new Vector3(-10000, -10000, -10000);
	public Vector3 MaxState = new Vector3(10000, 10000, 10000);

	private readonly Transform transform;
	private readonly TransformType type;
	private Vector3 velocity = Vector3.zero;
	private float fadeStart, fadeTime;

	public vp_Spring (Transform transform, TransformType type)
	{
		this.transform = transform;
		this.type = type;
	}

	/// <summary>
	/// One step: spring force, damping, limits, then the transform (additive kinds add to what the plain kinds set).
	/// </summary>
	public void FixedUpdate ()
	{
		velocity += Vector3.Scale(RestState - State, Stiffness);
		velocity = Vector3.Scale(velocity, Damping);
		if (velocity.sqrMagnitude < MinVelocity * MinVelocity) velocity = Vector3.zero;
		State += velocity;
		State = Vector3.Max(MinState, Vector3.Min(MaxState, State));
		switch (type)
		{
		case TransformType.Position: transform.localPosition = State; break;
		case TransformType.PositionAdditive: transform.localPosition += State; break;
		case TransformType.Rotation: transform.localEulerAngles = State; break;
		case TransformType.RotationAdditive: transform.localEulerAngles += State; break;
		}
	}

	/// <summary>
	/// Adds to the velocity; during a fade-in only the elapsed share of the force is taken.
	/// </summary>
	public void AddForce (Vector3 force)
	{
		if (fadeTime > 0) force *= Mathf.Clamp01((Time.time - fadeStart) / fadeTime);
		velocity += force;
	}

	public void AddForce (float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

	public void Stop () { velocity = Vector3.zero; }

	/// <summary>
	/// Forces added over the next seconds grow from nothing to full.
	/// </summary>
	public void ForceVelocityFadeIn (float seconds)
	{
		fadeStart = Time.time;
		fadeTime = seconds;
	}
}
