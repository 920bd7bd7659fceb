using System;
using UnityEngine;

/// <summary>
/// One factor of the player's aim, 1 when perfect. Setting a value starts a return to 1 that takes
/// 1 / returnRate seconds, shaped by interpolation and advanced by Update; a returnRate of 0 or less
/// keeps the value.
/// </summary>
[Serializable]
public class Accuracy
{
	public float returnRate = 1f;
	public eFPS_Monobehaviour.Interpolate interpolation = new eFPS_Monobehaviour.Interpolate(eFPS_Monobehaviour.Interpolate.Type.Linear);

	private float _accuracy = 1f;
	private float _from = 1f;
	private float _progress = 1f;

	public float accuracy
	{
		get { return _accuracy; }
		set
		{
			_accuracy = value;
			_from = value;
			_progress = 0f;
		}
	}

	public void Update()
	{
		if (_progress >= 1f || returnRate <= 0f)
			return;

		_progress = Mathf.Min(1f, _progress + returnRate * Time.deltaTime);
		_accuracy = Mathf.Lerp(_from, 1f, interpolation.Evaluate01(_progress));
	}
}
