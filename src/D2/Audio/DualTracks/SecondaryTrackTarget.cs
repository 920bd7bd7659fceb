/*
 * Turns the squared distance from the scene's AudioListener to this object into a 0..1 delta every
 * Update, floored at DualTrack.SecondaryMinimum. The static Delta returns the largest delta among
 * enabled targets for DualTrack to read. Enabling registers the target once in a shared list;
 * disabling removes it and zeroes its delta.
 */
using System.Collections.Generic;
using Lornedor;
using UnityEngine;

namespace D2.Audio.DualTracks
{
    [AddComponentMenu("Audio/Dual Track/Target")]
    public class SecondaryTrackTarget : eMonobehaviour
    {
        public Vector2 distanceRange = new Vector2(4.0f, 30.0f);

        private Transform listener;

        private Vector2 range = Vector2.one;

        [System.NonSerialized]
        public float delta;

        private static List<SecondaryTrackTarget> TargetsReporting = new List<SecondaryTrackTarget>();

        private void Awake()
        {
            eMonobehaviour_Awake();

            var l = (AudioListener) FindObjectOfType(typeof(AudioListener));
            if (l != null)
            {
                listener = l.transform;
            }

            // Squares both distances so Update needs no square root: the defaults 4 and 30 give
            // 16, then 900 - 16 = 884 as the squared band width.
            range = Vector2.Scale(distanceRange, distanceRange);

            range.y -= range.x;
        }

        private void Start()
        {
        }

        private void Update()
        {
            // With no listener found in Awake, delta keeps its last value.
            if (listener == null)
            {
                return;
            }

            var sqrMagnitude = (listener.position - Transform.position).sqrMagnitude;
            // Example: a listener 10 away gives 100 - 16 = 84, so delta is 1 - 84/884, about
            // 0.905; at 4 or closer it is 1, and at 30 or beyond it is 0 before the floor.
            var d = Mathf.Clamp(sqrMagnitude - range.x, 0, range.y);
            delta = Mathf.Clamp01(1.0f - (d / range.y));
            delta = Mathf.Max(delta, DualTrack.SecondaryMinimum);
        }

        private void OnEnable()
        {
            Activate();
        }

        private void OnDisable()
        {
            delta = 0.0f;
            Deactivate();
        }

        bool _isActive = false;

        private void Activate()
        {
            if (_isActive)
            {
                return;
            }

            _isActive = true;

            TargetsReporting.Add(this);
        }

        private void Deactivate()
        {
            if (!_isActive)
            {
                return;
            }

            TargetsReporting.Remove(this);

            _isActive = false;
        }

        public static float Delta
        {
            get
            {
                if (TargetsReporting.Count == 0)
                {
                    return 0.0f;
                }

                if (TargetsReporting.Count == 1)
                {
                    return TargetsReporting[0].delta;
                }

                var d = 0.0f;

                foreach (var t in TargetsReporting)
                {
                    d = Mathf.Max(d, t.delta);
                }

                return d;
            }
        }
    }
}
