/*
 * Plays random clips from a Resources folder back to back, starting a new one whenever the source
 * falls silent.
 */
using UnityEngine;
using System.Linq;

[AddComponentMenu("Scripts/RandomSounds")]
public class RandomSounds : MonoBehaviour
{
	private static AudioClip[]Clips = new AudioClip[0];

	public string resourcePath = "Audio/";

	void Awake()
	{
		// Clips is static, so the first instance to load a non-empty set supplies it for all
		// instances.
		if(Clips.Length == 0)
			Clips = Resources.LoadAll(resourcePath, typeof(AudioClip)).Cast<AudioClip>().ToArray();

		if(audio == null)
			gameObject.AddComponent<AudioSource>();
	}

	void Update()
	{
		if(audio.isPlaying)
			return;

		if(Clips.Length == 0)
			return;

		audio.clip = Clips[Lornedor.Randomize.Integer(Clips.Length)];

		audio.Play();
	}
}
