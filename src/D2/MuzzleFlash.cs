/*
 * Short flash effect. Awake disables the component and takes the renderer's material copy and its
 * current colour. Each enable gives the renderer a random local rotation between rotationMin and
 * rotationMax and starts a timer of flashTime. Update then fades the colour's alpha across
 * flashAlphaRange by the timer's progress, and when the timer is done it resets and disables
 * itself.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Timers;

namespace D2 {
	[AddComponentMenu("D2/Projectile/Muzzle Flash")]
	public class MuzzleFlash : MonoBehaviour
	{
		public Renderer             m_renderer      = null;
        public Material             material        = null;
		Transform                   cTransform      = null;
		
		public string               shaderColor     = "_TintColor";
		Color materialColor = Color.white;
		
        public Vector3              rotationMin     = Vector3.zero;
        public Vector3				rotationMax		= new Vector3(0,0,360);
		
		public float                flashTime       = 0.1f;
		public Vector2              flashAlphaRange = new Vector2(1, 0);		
		public Interpolation        flashInterpolation   = new Interpolation(Interpolation.Type.Linear);
		Timer flashTimer 		= new Timer();
		
		void Awake()
		{	
			// Nothing flashes until something enables the component.
			enabled = false;
			if(m_renderer == null)				return;
			cTransform = m_renderer.transform;

			// Renderer.material gives this renderer its own copy, so the tint does not change
			// other objects sharing the material.
			material = m_renderer.material;
			materialColor = material.GetColor(shaderColor);
		}
		
		void Update()
		{			
			if(m_renderer == null)				return;

			FlashUpdate();
		}
		
		void OnEnable()
		{
            if(m_renderer == null)				return;
            
            cTransform.localEulerAngles = Randomize.Vector3(rotationMin, rotationMax);
			flashTimer.Begin(flashTime);
            
            FlashUpdate();
		}
		
		void FlashUpdate()
		{	
			if(!flashTimer.enabled)		return;

			// If the interpolation gives 0.5, the default range (1, 0) yields alpha 0.5.
			materialColor.a = Mathf.Lerp(flashAlphaRange.x, flashAlphaRange.y, flashInterpolation.Evaluate01(flashTimer.delta));
			material.SetColor(shaderColor, materialColor);

			// The final alpha is already written when the timer ends, so the flash ends on
			// flashAlphaRange.y.
			if(!flashTimer.done)				return;
			flashTimer.Reset();
			enabled = false;
		}
	}
}
