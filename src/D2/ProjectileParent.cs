/*
 * Marks the transform that fired projectiles are parented to; target falls back to this object's
 * own transform when left empty.
 */
using UnityEngine;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Parent")]
	public class ProjectileParent : MonoBehaviour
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
		public static ProjectileParent Aquire(GameObject go)
		{
			ProjectileParent parent = go.GetComponentInChildren<ProjectileParent>();
			
			if(parent == null)
				parent = go.transform.root.GetComponentInChildren<ProjectileParent>();
			
			if(parent == null)
			{
				parent = go.AddComponent<ProjectileParent>();
				Debug.LogWarning("No ProjectileParent found, creating...", go);
			}
			
			return parent;
		}
	}
}
