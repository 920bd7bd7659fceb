/*
 * Fires one projectile each time it is enabled. OnEnable fixes range and rolls damage and force
 * from the preset pairs, then Spawn retrieves a projectile, aims it with a random spread and
 * enables it. Update disables the component on the next frame, so setting enabled to true again
 * fires the next shot.
 */
using UnityEngine;
using Lornedor;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Projectile Spawner")]
	public class ProjectileSpawner : MonoBehaviour
	{
		public Projectile projectile;
		public ProjectileOrigin projectileOrigin;
		public ProjectileVector projectileVector;
		public ProjectileParent projectileParent;
		
		public Vector2 damagePreset = new Vector2(1, 2);
		public Vector2 forcePreset = new Vector2(.1f, 1);
		public float rangePreset = 20;
		public bool findVector = true;
		public bool findParent = true;
		public Vector2 variation = new Vector2(15, 5);
		
		private float damage;
		private float range;
		private float force;
		
		void Awake()
		{
			if(projectileOrigin == null)
				projectileOrigin = ProjectileOrigin.Aquire(gameObject);
			
			if(projectileVector == null && findVector)
				projectileVector = ProjectileVector.Aquire(gameObject);
			
			if(projectileParent == null && findParent)
				projectileParent = ProjectileParent.Aquire(gameObject);
		}
		
		void Update()
		{
			enabled = false;
		}
		
		void OnEnable()
		{
			range  = rangePreset;
			damage = Randomize.Float(damagePreset);
			force  = Randomize.Float(forcePreset);
			Spawn();
		}
		
		
		public void Spawn()
		{
			if(projectile == null) return;
			
			Projectile bullet = projectile.Retrieve() as Projectile;
			
			if(bullet == null) return;
			
			// Deviation angles are in degrees within plus or minus variation, and the sine of each
			// becomes the x and y tilt of a forward axis. For dev.x = 15 and dev.y = 0, axis
			// becomes (0.259, 0, 1), which normalizes to about 14.5 degrees off forward.
			Vector3 axis = Vector3.forward;
			Vector2 dev = Vector2.zero;
			dev.x = Randomize.Float(-variation.x, variation.x);
			dev.y = Randomize.Float(-variation.y, variation.y);
			
			axis.x = Mathf.Sin(Mathf.Deg2Rad * dev.x);
			axis.y = Mathf.Sin(Mathf.Deg2Rad * dev.y);
			axis.Normalize();
			
			bullet.origin = projectileOrigin.target.position;
			// Without a ProjectileVector the shot goes along world forward, and the rolled spread
			// is ignored.
			bullet.vector = (projectileVector == null) ? Vector3.forward : projectileVector.target.TransformDirection(axis);
			bullet.parent = (projectileParent == null) ? null : projectileParent.target;
			
			bullet.range  = range;
			bullet.damage = damage;
			bullet.force  = force;
			
			bullet.Restore();
			bullet.enabled = true;
		}
	}
}
