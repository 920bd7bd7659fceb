/*
 * Tracks hit points, taking damage from its child Hitboxes. Writing current clamps at zero and, on
 * a real change, updates death and fires event_Changed; death fires event_Death and adds xp only
 * on a change to dead. OnEnable refills to starting, so a re-enabled object can die and pay out
 * again.
 */
using UnityEngine;
using Lornedor;

namespace D2
{
	[AddComponentMenu("D2/Health")]
	public class Health : DamageReceiver
	{
		public float starting = 5;

		public int xp = 1;

		public static Health Player;
		
		public bool isPlayer;
		
		public Hitbox[] hitboxes;
		
		/// <summary>
		/// Writing this field directly skips the clamp, the death check and the event.
		/// </summary>
		public float _current = 0;
		
		public float current
		{
			get { return _current; }
			set
			{
				value = Mathf.Max(0, value);
				if (_current == value)
					return;
				
				_current = value;
				
				// Death is settled first: with 5 current and 7 damage, the value clamps to 0,
				// event_Death fires and xp is added, then event_Changed fires.
				death = _current <= 0;
				
				event_Changed.Trigger();
			}
		}
		
		public Lornedor.Event event_Changed = new Lornedor.Event();
		
		bool _death = false;
		
		public bool death
		{
			set
			{
				if (_death == value)
					return;
				
				_death = value;
				
				if (_death)
				{
					event_Death.Trigger();
					
					Progression.XP += xp;
				}
			}
		}
		
		public Lornedor.Event event_Death = new Lornedor.Event();

		void Awake()
		{
			if (isPlayer)
				Player = this;
			
			Hitboxes_Subscribe();
		}
		
		void OnEnable()
		{
			current = starting;
		}
		
		void OnDestroy()
		{
			if (Player == this)
				Player = null;
		}
		
		void Hitboxes_Subscribe()
		{
			// Collected once in Awake; hitboxes added later are not subscribed.
			hitboxes = GetComponentsInChildren<Hitbox>();
			
			foreach (var hitbox in hitboxes)
				hitbox.event_DamageTaken += TakesDamage;
		}

		protected override void TakesDamage(Damage damage)
		{
			this.damage = damage;
			current -= damage.amount;
			
			// The overlay gets damage over what is left, so 2 damage leaving 4 gives 0.5.
			if (notifiesOverlay)
				DamageOverlay.Begin(damage.amount / current);
		}
	}
}
