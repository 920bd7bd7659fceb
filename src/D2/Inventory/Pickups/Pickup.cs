/*
 * World object that carries an Item until the player collects it. A spawner sets the item and a
 * timeout. When a PickupZone reports contact, AttemptPickup hands the item to the scene's
 * PickupReceiver, and if the item is accepted it turns off physics and starts a 0.2 second flight
 * toward the player. Update drives that flight and calls Return once its timer is done.
 */
using D2.Actors;
using D2.Inventory.Itemized;
using Lornedor;
using Lornedor.Dungeons.Random;
using Lornedor.Timers;
using UnityEngine;

namespace D2.Inventory.Pickups
{
    [AddComponentMenu ("D2/Inventory/Pickups/Pickup")]
    public class Pickup : CachedRoomObject
    {
        private Rigidbody cRigidbody;
        public Item item;

        public AudioClip bounceAudioClip;
        public AudioClip pickupAudioClip;

        private PickupReceiver receiver;
        private Player player;
        private Timer timer = new Timer();

        private Interpolation positionInterpolation = new Interpolation();
        private Timer positionTimer = new Timer();
        private Vector3 positionStart;
        private Vector3 positionEnd;

        void Awake()
        {
            cRigidbody = rigidbody;
            // The receiver and player are looked up once here; with no receiver in the scene,
            // AttemptPickup always returns early.
            receiver = (PickupReceiver) FindObjectOfType(typeof(PickupReceiver));

            if (audio == null) gameObject.AddComponent<AudioSource>();
            player = (Player) FindObjectOfType(typeof(Player));

            CachedRoomObject_Awake();
        }

        void OnCollisionEnter()
        {
            AudioPlay(bounceAudioClip);
        }

        void Update()
        {
            PickupUpdate();
        }

        void OnDestroy()
        {
            this.room = null;
        }

        void AudioPlay(AudioClip  clip)
        {
            if (audio == null) return;
            if (clip == null) return;
            audio.PlayOneShot(clip);
        }

        public void AttemptPickup(Component target)
        {
            // The pickup delay set through timeout blocks collection until its timer finishes.
            if (timer.enabled && !timer.done) return;
            if (receiver == null) return;
            
            // Physics is turned off and the flight starts only after the container accepts the
            // item.
            if (!receiver.Pickup(item)) return;
            colliders.enabled = false;
            rigidbodies.enabled = false;
            
            AudioPlay(pickupAudioClip);
            positionTimer.Begin(0.2f);
            positionStart = Transform.position;
            positionEnd = player.Transform.position + (Vector3.up * 1f);
        }

        void PickupUpdate()
        {
            if (!positionTimer.enabled) return;
            // The end point follows the player's current position each frame, so the flight tracks
            // a moving player.
            Transform.position = Vector3.Lerp(positionStart, player.Transform.position, positionInterpolation.Evaluate01(positionTimer.delta));
            if (!positionTimer.done) return;
            positionTimer.Reset();
            Return();
        }

        public float timeout
        {
            set
            {
                // Zero or a negative value resets the delay timer instead of starting it.
                if (value <= 0f)
                {
                    timer.Reset();
                    return;
                }
                timer.Begin (value);
            }
        }
        
        public void AddForce (Vector3 force, ForceMode forceMode)
        {
            if (cRigidbody == null) return;
            cRigidbody.AddForce(force, forceMode);
        }
    }
}
