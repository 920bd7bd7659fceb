using UnityEngine;

using Lornedor;

using D2;

namespace D2
{
	[AddComponentMenu("D2/Projectile/Tracer")]
	public class Tracer : MonoBehaviour
	{
		public Transform tail;
		public Vector2 speedRange = new Vector2(1, 20);
		public Vector2 scaleRange = new Vector2(1, 2);
		
		private float distanceRange = 9;

		
		private Transform cTransform;
		private Vector3 lastPosition;
		private Vector3 scale;
		private float delta;
		private float speed;
		
		private float distance;
		
		void Awake()
		{
			cTransform = transform;
			
			// Speeds are compared as squared values, so the range is squared too; y then holds the
			// span. With the defaults 1 and 20 this becomes 1 and 399.
			speedRange = eVector2.Pow(speedRange, 2);
			speedRange.y -= speedRange.x;
			
			scale = (tail == null) ? Vector3.one : tail.localScale;
		}
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(tail == null) return;
			
			// Squared distance per frame, divided by the squared deltaTime below into squared speed,
			// the same squared units as speedRange.
			speed = (cTransform.position - lastPosition).sqrMagnitude;
			distance += speed;
			
			speed /= Time.deltaTime * Time.deltaTime;
			lastPosition = cTransform.position;
			
			speed = Mathf.Clamp(speed - speedRange.x, 0, speedRange.y);
			
			delta = speed / speedRange.y;
			
			scale.z = Mathf.Lerp(scaleRange.x, scaleRange.y, delta);
			// The tail grows in only over the first distanceRange of accumulated squared movement,
			// so it does not flash long right after a spawn.
			scale.z *= Mathf.Clamp01(distance / distanceRange);
			
			tail.localScale = scale;
		}
		
		void OnEnable()
		{
			if(tail == null) return;
			
			// Resetting lastPosition on enable stops a pooled tracer from reading the jump from
			// its old spot as speed.
			lastPosition = cTransform.position;
			distance = 0;
			scale.z = .1f;
			tail.localScale = scale;
			
		}
	}
}
