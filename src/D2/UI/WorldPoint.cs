/*
 * Each frame stores this object's position in the main camera's viewport, with x and y spanning 0
 * to 1 across the view.
 */
using UnityEngine;

using Lornedor;

namespace D2.UI
{
	[AddComponentMenu("D2/UI/WorldPoint")]
	public class WorldPoint : eMonobehaviour
	{
		public Vector3 viewPosition = Vector3.zero;
		
		private Camera m_camera;
		
		void Awake()
		{
			eMonobehaviour_Awake();
			
			m_camera = Camera.mainCamera;
		}
		
		void Update()
		{
			viewPosition = m_camera.WorldToViewportPoint(Transform.position);
		}
	}
}
