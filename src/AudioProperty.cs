using System;
using UnityEngine;

/// <summary>
/// A sound of an eFPS component: its clip, played through an eFPS_AudioSource after delay seconds.
/// </summary>
[Serializable]
public class AudioProperty
{
	public AudioClip audioClip;
	public float delay;

	/// <summary>
	/// A missing source is ignored, so a weapon without one stays silent.
	/// </summary>
	public void Play(eFPS_AudioSource source)
	{
		if (source == null)
			return;

		source.PlayOneShot(audioClip, delay);
	}
}
