/*
 * Holds one track's settings for TrackBlender: key selects the TrackTarget group that drives its
 * volume, and weight is its share once the blender normalizes all weights.
 */
using UnityEngine;

namespace D2.Audio.TrackBlenders
{
    [RequireComponent(typeof (AudioSource))]
    [AddComponentMenu("D2/Audio/Track Blender/Track")]
    public class Track : MonoBehaviour
    {
        public bool isDefault;

        public string key = "Default";

        public float weight = 0.2f;

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
