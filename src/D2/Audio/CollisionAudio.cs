/*
 * Plays one randomly chosen clip on each collision entry through the assigned AudioSource or,
 * failing that, the object's own audio found in Awake. With no source or no clips it stays silent.
 */
using Lornedor;
using UnityEngine;

namespace D2.Audio
{
    [AddComponentMenu("Audio/Collision")]
    public class CollisionAudio : MonoBehaviour
    {
        public AudioSource audioSource;

        public AudioClip[] clips = new AudioClip[0];

        private void Awake()
        {
            if (audioSource == null)
            {
                audioSource = audio;
            }
        }

        private void OnCollisionEnter()
        {
            if (audioSource == null)
            {
                return;
            }

            if (clips.Length == 0)
            {
                return;
            }

            audioSource.PlayOneShot(clips[Lornedor.Randomize.Integer(clips.Length)]);
        }
    }
}
