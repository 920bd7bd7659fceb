using UnityEngine;
using Lornedor;

/// <summary>
/// Each Begin plays one flash from the start: shows the renderers, turns them to a random rotation,
/// fades the alpha over flashTime, then hides them and disables itself.
/// </summary>
[AddComponentMenu("eFPS/Muzzle Flash")]
public class eFPS_MuzzleFlash : eFPS_Monobehaviour
{
	public Renderer m_renderer;
	public string shaderColor = "_TintColor";

	public Vector3 rotationMin = Vector3.zero;
	public Vector3 rotationMax = new Vector3(0, 0, 360);

	public float flashTime = 0.1f;
	public Vector2 flashAlphaRange = new Vector2(1, 0);
	public Interpolate flashInterpolation = new Interpolate(Interpolate.Type.Linear);

	private Material material;
	private Color materialColor = Color.white;
	private Timer flashTimer = new Timer();

	void Awake()
	{
		if (m_renderer == null)
			m_renderer = GetComponentInChildren<Renderer>();

		// Hidden and asleep until the first Begin.
		enabled = false;

		if (m_renderer == null)
			return;

		Transform = m_renderer.transform;
		material = m_renderer.material;
		if (material != null)
			materialColor = material.GetColor(shaderColor);
		RenderersEnabled = false;
	}

	void Update()
	{
		FlashUpdate();
	}

	/// <summary>
	/// Restarts the flash even while one is still showing.
	/// </summary>
	public void Begin()
	{
		if (m_renderer == null)
			return;

		Transform.localEulerAngles = Randomize.Vector3(rotationMin, rotationMax);
		flashTimer.Begin(flashTime);
		RenderersEnabled = true;
		enabled = true;

		FlashUpdate();
	}

	void FlashUpdate()
	{
		if (!flashTimer.isActive)
			return;

		// With defaults, alpha fades from 1 to 0 over 0.1 s; a renderer without material only shows.
		if (material != null)
		{
			materialColor.a = Mathf.Lerp(flashAlphaRange.x, flashAlphaRange.y, flashInterpolation.Evaluate01(flashTimer.delta));
			material.SetColor(shaderColor, materialColor);
		}

		if (!flashTimer.isDone)
			return;

		flashTimer.Reset();
		RenderersEnabled = false;
		enabled = false;
	}
}
