/*
 * Marks the transform that projectiles start from; target falls back to this object's own
 * transform when left empty.
 */
using UnityEngine;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Origin")]
	public class ProjectileOrigin : MonoBehaviour
	{
		public Transform target;
		
		void Awake()
		{
			if(target == null)
				target = transform;
		}
		
		/// <summary>
		/// Searches go and its children, then the whole hierarchy from its root, and only then adds
		/// one to go with a warning.
		/// </summary>
		public static ProjectileOrigin Aquire(GameObject go)
		{
			ProjectileOrigin origin = go.GetComponentInChildren<ProjectileOrigin>();
			
			if(origin == null)
				origin = go.transform.root.GetComponentInChildren<ProjectileOrigin>();
			
			if(origin == null)
			{
				origin = go.AddComponent<ProjectileOrigin>();
				Debug.LogWarning("No ProjectileOrigin found, creating...", go);
			}
			
			return origin;
		}
	}
}
