/*
 * Marks the transform whose forward direction aims projectiles; target falls back to this object's
 * own transform when left empty.
 */
using UnityEngine;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Vector")]
	public class ProjectileVector : MonoBehaviour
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
		public static ProjectileVector Aquire(GameObject go)
		{
			ProjectileVector vector = go.GetComponentInChildren<ProjectileVector>();
			
			if(vector == null)
				vector = go.transform.root.GetComponentInChildren<ProjectileVector>();
			
			if(vector == null)
			{
				vector = go.AddComponent<ProjectileVector>();
				Debug.LogWarning("No ProjectileVector found, creating...", go);
			}
			
			return vector;
		}
	}
}
