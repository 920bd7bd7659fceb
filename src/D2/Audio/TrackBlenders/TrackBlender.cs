/*
 * Collects the Track children once in Awake, keeping the first track per key and scaling all
 * weights to sum to 1. Each Update then sets every kept track's AudioSource volume from the
 * TrackTarget entries under the same key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace D2.Audio.TrackBlenders
{
    [AddComponentMenu("D2/Audio/Track Blender/Track Blender")]
    public class TrackBlender : MonoBehaviour
    {
        private Dictionary<string, Track> tracksTable = new Dictionary<string, Track>();

        private void Awake()
        {
            var tracks = GetComponentsInChildren<Track>();

            var totalWeight = 0.0f;

            foreach (var t in tracks)
            {
                totalWeight += t.weight;

                // A later track with a repeated key is left out of the table and never driven,
                // though its weight still counts in the total.
                if (!tracksTable.ContainsKey(t.key))
                {
                    tracksTable.Add(t.key, t);
                }
            }

            foreach (var t in tracks)
            {
                // Example: weights 0.2 and 0.6 become 0.25 and 0.75; the normalized values are
                // written back to the Track components.
                t.weight /= totalWeight;
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
            // Each track plays at its weight times the loudest enabled target under its key, and
            // is silent when its key has none.
            foreach (var t in tracksTable.Values)
            {
                var volume = 0.0f;
                List<TrackTarget> targets;

                if (TrackTarget.TargetsTable.TryGetValue(t.key, out targets))
                {
                    foreach (var target in targets)
                    {
                        volume = Mathf.Max(volume, target.volume);
                    }
                }

                t.GetComponent<AudioSource>().volume = t.weight * volume;
            }
        }
    }
}
