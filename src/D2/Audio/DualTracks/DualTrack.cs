/*
 * Crossfades two audio sources each frame from one blend value, SecondaryTrackTarget.Delta,
 * clamped to 0..1: as the value rises the secondary gets louder and the primary quieter.
 */
using Lornedor;
using UnityEngine;

namespace D2.Audio.DualTracks
{
    [AddComponentMenu("Audio/Dual Track/Blender")]
    public class DualTrack : MonoBehaviour
    {
        public AudioSource primaryTrack;
        public AudioSource secondaryTrack;

        public Interpolation secondaryInterpolation = new Interpolation();

        public float primaryVolume = 0.5f;
        public float secondaryVolume = 0.7f;

        public float secondaryMinimum = 0.2f;

        private float _delta;

        public static float SecondaryMinimum = 0.2f;

        private void Awake()
        {
            // Publishes the inspector minimum to the static floor that SecondaryTrackTarget
            // applies.
            SecondaryMinimum = secondaryMinimum;
        }

        private void Update()
        {
            delta = SecondaryTrackTarget.Delta;
        }

        public float delta
        {
            set
            {
                value = Mathf.Clamp01(value);

                // Unchanged values skip rewriting both volumes.
                if (_delta == value)
                {
                    return;
                }

                _delta = value;

                // Example: delta 0.5 with the defaults passes 0.35 to the curve for the secondary
                // and 0.25 for the primary.
                this.secondaryTrack.volume = secondaryInterpolation.Evaluate01(_delta * secondaryVolume);
                this.primaryTrack.volume = secondaryInterpolation.Evaluate01((1 - _delta) * primaryVolume);
            }
        }
    }
}
