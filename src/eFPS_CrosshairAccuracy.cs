/*
 * Moves and scales a crosshair between its rest pose and a worst-case pose according to the
 * controller's combined accuracy.
 */
using UnityEngine;

[AddComponentMenu("eFPS/Crosshair Accuracy")]
public class eFPS_CrosshairAccuracy : eFPS_Monobehaviour
{
	public eFPS_Controller controller;
	public Vector3 worstPositionLocal = Vector3.zero;
	public Vector3 worstScaleLocal = Vector3.one;
	private Vector3 positionStartLocal = Vector3.zero;
	private Vector3 scaleStartLocal = Vector3.one;
	
	private void Awake()
	{
	    // The pose at Awake becomes the pose used at full accuracy.
	    this.positionStartLocal = this.Transform.localPosition;
	    this.scaleStartLocal = this.Transform.localScale;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (this.controller == null)
		{
			return;
		}
		// Accuracy 1 gives the rest pose and 0 gives the worst pose. A value of 0.5 lands halfway.
		this.Transform.localPosition = Vector3.Lerp(this.worstPositionLocal, this.positionStartLocal, this.controller.accuracy);
		this.Transform.localScale = Vector3.Lerp(this.worstScaleLocal, this.scaleStartLocal, this.controller.accuracy);
	}
}
