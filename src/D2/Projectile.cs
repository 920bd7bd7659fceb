/*
 * Flies an object along its local forward axis each frame. It first raycasts ahead by the distance
 * it is about to move, so a collider is hit before the object passes through it. A hit plays the
 * hit clip, hands a Damage record to the collider and calls Return; otherwise Return is called
 * once the travelled distance reaches range. Callers set origin, vector, parent and the stats
 * before enabling it, since OnEnable only resets distance and starts audio.
 */
using UnityEngine;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Projectile")]
	public class Projectile : Lornedor.Caches.CachedObject
	{
		public float range = 50f;
		public float speed = 10f;
		public LayerMask layerMask = 1;
		
		public float damage;
		public float force;
		
		public AudioClip audioClipOnEnable;
		public AudioClip audioClipOnUpdate;
		public AudioClip audioClipOnHit;
		
		private float distance;
		private Vector3 _origin;
		private AudioSource audioSource;

		/// <summary>
		/// One AudioSource is found or added only when at least one clip is assigned at this point;
		/// the play helpers rely on it existing whenever their clip is non-null.
		/// </summary>
		void Awake()
		{
			eCachedBehaviour_Awake();
			AudioCheck(audioClipOnEnable);
			AudioCheck(audioClipOnUpdate);
			AudioCheck(audioClipOnHit);
		}

		void OnEnable()
		{
			distance = 0;
			
			AudioPlay(audioClipOnEnable);
			AudioLoop(audioClipOnUpdate);
		}
		
		void Update()
		{
			float delta = speed * Time.deltaTime;
			Vector3 forward = Transform.TransformDirection(Vector3.forward);
			RaycastHit hit;

			if(Physics.Raycast(Transform.position, forward, out hit, delta, layerMask))
			{
				AudioPlay(audioClipOnHit);
				ApplyDamage(hit.collider, hit.point);
				Return();
			}
			else
			{
				// The projectile stays parented for roughly its first unit of travel and then
				// detaches; at speed 10 and 0.02 s frames it moves 0.2 per frame and detaches on
				// about the sixth frame.
				if(parent != null && distance >= 1)
					parent = null;
				
				Transform.position += forward * delta;
				distance += delta;
				
				if(distance >= range)
				{
					Return();
				}
			}
		}
		
		void OnDisable()
		{
			AudioStop();
		}

		
		public Vector3 origin {
			get { return _origin; }
			set { _origin = value; Transform.position = _origin; }
		}

		public Vector3 vector {
			set { Transform.rotation = Quaternion.LookRotation(value); }
		}

		public Transform parent {
			get { return Transform.parent; }
			set { Transform.parent = value; }
		}


		private void AudioCheck(AudioClip clip)
		{
			if(clip == null) return;
			if(audioSource != null) return;
			
			audioSource = GetComponent<AudioSource>();
			
			if(audioSource != null) return;
			
			audioSource = gameObject.AddComponent<AudioSource>();
		}
		
		private void AudioPlay(AudioClip clip)
		{
			if(clip == null) return;
			
			audioSource.PlayOneShot(clip);
		}
		
		private void AudioLoop(AudioClip clip)
		{
			if(clip == null) return;
			
			audioSource.clip = clip;
			audioSource.loop = true;
			audioSource.Play();
		}
		
		private void AudioStop()
		{
			if(audioSource == null) return;
			if(!audioSource.isPlaying) return;
			
			audioSource.Stop();
		}
		
		protected void ApplyDamage(Collider collider, Vector3 impact)
		{
			Damage info = 
			new Damage()
			{
				origin = origin,
				impact = impact,
				amount = damage,
				force = force,
			};
			
			info.ApplyTo(collider);
		}
	}
}
