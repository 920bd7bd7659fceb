/*
 * Shows floating damage numbers. Add creates a simulated particle that joins the static
 * Particle.Active list. Each frame Update steps every particle, pairs it by index with a pooled
 * DamageParticle label, and sets that label's text, progress, distance-based scale and screen
 * position. Surplus labels are deactivated into a queue and reused before new ones are
 * instantiated. Awake disables the component if there is no main camera, no NGUI UICamera under
 * the same root, or no prefab.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Timers;
using System.Collections.Generic;

namespace D2 {
    [AddComponentMenu("D2/Damage/Particle Monitor")]
    public class DamageParticleMonitor : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; Add drops damage silently while it is null or
        /// disabled.
        /// </summary>
        private static DamageParticleMonitor _Instance;

        // Public members
        public DamageParticle prefab;
        public Vector2 aliveTimeRange = new Vector2(2f,4f);
        public Vector3 velocityMin = new Vector3(-1f,1f,-1f);
        public Vector3 velocityMax = new Vector3(1f,3f,1f);
        /// <summary>
        /// Entered as plain distances; Awake squares them so Update can compare against
        /// sqrMagnitude without a square root.
        /// </summary>
        public Vector2 distanceRange = new Vector2(0f,100f);
        /// <summary>
        /// Scale at the near end (x) and the far end (y) of distanceRange; with the defaults,
        /// labels shrink to 0.2 when far away.
        /// </summary>
        public Vector2 scaleRange = new Vector2(1f,0.2f);

        // Private Members
        private Transform cTransform;
        private Camera uiCamera;
        private Camera gCamera;
        private Transform gCameraTransform;
        /// <summary>
        /// Labels in use, matched to particles by list position and not by identity; cache holds
        /// deactivated labels for reuse.
        /// </summary>
        private List<DamageParticle> particles = new List<DamageParticle>();
        private Queue<DamageParticle> cache = new Queue<DamageParticle>();

        #region Particle

        /// <summary>
        /// Pure simulation data with no GameObject; the monitor supplies its label each frame.
        /// </summary>
        public class Particle
        {
            public Damage damage;
            Vector3 velocity;
            public Vector3 position;
            public Timer timer = new Timer();

            public Particle(Damage damage, float time, Vector3 velocity)
            {
                this.damage = damage;
                position = damage.impact;
                timer.Begin(time);
                this.velocity = velocity;

                // Registering in the shared static list is all that makes the particle take part;
                // no monitor reference is kept.
                Active.Add(this);
            }

            #region Class Members

            /// <summary>
            /// Static, so every monitor shares it and it outlives any single monitor.
            /// </summary>
            public static List<Particle> Active = new List<Particle>();

            #endregion

            #region Functions

            public void Update()
            {
                // Euler step: gravity changes velocity first, then velocity moves the position,
                // both scaled by frame time.
                velocity += Physics.gravity * Time.deltaTime;
                position += velocity * Time.deltaTime;

                if (!timer.done)
                    return;

                // Removal comes after the final move, so the label is still updated on the frame
                // the timer ends.
                Active.Remove(this);
            }

            #endregion
        }

        #endregion

        #region Unity Functions

        void Awake()
        {
            _Instance = this;
            cTransform = transform;

            UICamera uiCameraComponent = transform.root.GetComponentInChildren<UICamera>();
            uiCamera = uiCameraComponent == null ? null : uiCameraComponent.camera;
            gCamera = Camera.mainCamera;

            // Example with the defaults: (0,100) becomes (0,10000), then y becomes max(10000 - 0,
            // 1) = 10000. The floor of 1 keeps the division in Update from dividing by zero when
            // both ends are equal.
            distanceRange = Vector2.Scale(distanceRange,distanceRange);
            distanceRange.y = Mathf.Max(distanceRange.y - distanceRange.x,1f);

            if(gCamera==null){
                Debug.LogWarning("No Camera.mainCamera exists - Disabling...",this);
                enabled = false;
            }
            else{
                gCameraTransform = gCamera.transform;
            }

            if(uiCamera==null){
                Debug.LogWarning("No UICamera found in root heirarchy - Disabling...",this);
                enabled = false;
            }

            if(prefab==null){
                Debug.LogWarning("No particle prefab provided - Disabling...",this);
                enabled = false;
            }
        }

        /// <summary>
        /// Iterates a copy of Active because particle.Update can remove an expired particle during
        /// the loop.
        /// </summary>
        void Update()
        {
            // If no active particles, we're done.
            if(Particle.Active.Count==0)
                return;

            // Make a (temporary) copy of the active array.
            List<Particle> iterationParticles = new List<Particle>(Particle.Active);

            // For every active particle:
            for(int i=0;i<iterationParticles.Count;i++){

                // Get the particle
                Particle particle = iterationParticles[i];

                // Iterate the particle
                particle.Update();

                // Labels are grown on demand so that index i always has one; after an earlier
                // particle expires, a label may show a different particle than it did last frame.
                if(particles.Count<=i){
                    particles.Add(Retrieve());
                }

                // Get the DamageParticle

                DamageParticle damageParticle = particles[i];
                damageParticle.delta = particle.timer.delta;
                // Damage is rounded up, so 0.2 shows as 1.
                damageParticle.text = Mathf.CeilToInt(particle.damage.amount).ToString();

                // Figure out size based on distance from Camera.mainCamera collection stuff

                float distanceSquared = (particle.position - gCameraTransform.position).sqrMagnitude;
                distanceSquared = Mathf.Clamp(distanceSquared-distanceRange.x,0f,distanceRange.y);
                // With the default ranges, a particle 50 units away gives 2500/10000 = 0.25 and a
                // scale of Lerp(1, 0.2, 0.25) = 0.8; anything beyond 100 units is clamped to 0.2.
                damageParticle.scale = Mathf.Lerp(scaleRange.x,scaleRange.y,distanceSquared/distanceRange.y);

                // Maps the world point through the main camera's viewport into the UI camera's
                // world space, then pins z to the monitor's depth so labels sit on the UI plane.
                Vector3 pos = uiCamera.ViewportToWorldPoint(Camera.mainCamera.WorldToViewportPoint(particle.position));
                pos.z = cTransform.position.z;
                damageParticle.position = pos;
            }

            // Labels beyond this frame's particle count are pooled. The loop walks backwards so
            // RemoveAt doesn't shift indices still to visit.
            for(int i=particles.Count-1;i>=iterationParticles.Count;i--){

                // Get the current damage particle
                Return(particles[i]);

                particles.RemoveAt(i);
            }
        }

        void OnDestroy()
        {
            _Instance = null;
        }
        #endregion

        #region Functions

        /// <summary>
        /// The particle starts at damage.impact, with a lifetime and launch velocity picked at
        /// random from this monitor's ranges.
        /// </summary>
        public static void Add(Damage damage)
        {
            if(_Instance==null || !_Instance.enabled)
                return;

            new Particle(
                damage,
                Randomize.Float(_Instance.aliveTimeRange),
                Randomize.Vector3(_Instance.velocityMin,_Instance.velocityMax));
        }

        public DamageParticle Retrieve()
        {
            if(cache.Count==0)
                return Create();

            DamageParticle particle = cache.Dequeue();
            particle.gameObject.SetActive(true);

            return particle;
        }

        public void Return(DamageParticle particle)
        {
            particle.gameObject.SetActive(false);
            cache.Enqueue(particle);
        }

        public DamageParticle Create()
        {
            if(prefab==null)
                return null;

            // NGUITools.AddChild parents the copy under this object, so every label lives in the
            // monitor's UI hierarchy.
            return NGUITools.AddChild(gameObject,prefab.gameObject).GetComponent<DamageParticle>();
        }

        #endregion
    }
}
