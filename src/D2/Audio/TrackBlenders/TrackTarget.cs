/*
 * Turns the squared distance from the scene's AudioListener to this object into a 0..1 volume
 * every Update. While enabled, the target lists itself under its key in the static TargetsTable,
 * from which TrackBlender takes the loudest volume per key.
 */
using System.Collections.Generic;
using Lornedor;
using UnityEngine;

namespace D2.Audio.TrackBlenders
{
    [AddComponentMenu("D2/Audio/Track Blender/Target")]
    public class TrackTarget : eMonobehaviour
    {
        public string key = "Default";

        public Vector2 distanceRange = new Vector2(4.0f, 30.0f);

        private Transform listener;

        [System.NonSerialized]
        public float volume;

        private bool _isActive;

        public static Dictionary<string, List<TrackTarget>> TargetsTable = new Dictionary<string, List<TrackTarget>>();

        private void Awake()
        {
            eMonobehaviour_Awake();

            // The key's list must exist before OnEnable's Activate indexes it, and key must not
            // change after Awake, since Activate and Deactivate look it up again.
            if (!TargetsTable.ContainsKey(key))
            {
                TargetsTable.Add(key, new List<TrackTarget>());
            }

            var l = FindObjectOfType(typeof(AudioListener)) as AudioListener;
            if (l != null)
            {
                listener = l.transform;
            }

            // Overwrites distanceRange in place: the defaults 4 and 30 become 16, the squared near
            // edge, and 884, the squared band width.
            distanceRange = Vector2.Scale(distanceRange, distanceRange);

            distanceRange.y -= distanceRange.x;
        }

        private void Start()
        {
        }

        private void Update()
        {
            if (listener == null)
            {
                return;
            }

            var sqrMagnitude = (listener.position - Transform.position).sqrMagnitude;
            // Example: a listener 20 away gives 400 - 16 = 384, so volume is 1 - 384/884, about
            // 0.57.
            var d = Mathf.Clamp(sqrMagnitude - distanceRange.x, 0, distanceRange.y);
            volume = Mathf.Clamp01(1.0f - (d / distanceRange.y));
        }

        private void OnEnable()
        {
            Activate();
        }

        private void OnDisable()
        {
            Deactivate();
        }

        private void Activate()
        {
            if (_isActive)
            {
                return;
            }

            _isActive = true;

            TargetsTable[key].Add(this);
        }

        private void Deactivate()
        {
            if (!_isActive)
            {
                return;
            }

            TargetsTable[key].Remove(this);

            _isActive = false;
        }
    }
}
