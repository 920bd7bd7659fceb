/*
 * Plays one random clip through its required AudioSource each time it is enabled; its first Update
 * disables it, so enabling it again plays another.
 */
using Lornedor;
using UnityEngine;

namespace D2.Audio
{
    [RequireComponent(typeof (AudioSource))]
    [AddComponentMenu("Audio/Random Sound")]
    public class RandomAudioObject : AudioObject
    {
        public AudioClip[] clips = new AudioClip[0];

        private void Update()
        {
            enabled = false;
        }

        private void OnEnable()
        {
            if (clips.Length == 0)
            {
                return;
            }

            audio.PlayOneShot(clips[Lornedor.Randomize.Integer(clips.Length)]);
        }
    }
}
