/*
 * Empty abstract base for audio components that AuthorizeAudioObject can enable or disable.
 */
using Lornedor;
using UnityEngine;

namespace D2.Audio
{
    [AddComponentMenu("Audio/Object")]
    public abstract class AudioObject : MonoBehaviour
    {
    }
}
