// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener (engine not available here): nothing is heard, a source only keeps what it plays and for how long.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A sound asset: only its name and length in seconds.
	/// </summary>
	public sealed class AudioClip : Object
	{
		public float length;

		private AudioClip () { }

		/// <summary>Stand-in only: a clip of the given length in seconds.</summary>
		public static AudioClip Create (string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	/// <summary>
	/// Plays clips: isPlaying stays true for the clip's length (scaled by pitch), or until Stop when looping.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		[NonSerialized] private float clipEnd = -1, oneShotEnd = -1;
		[NonSerialized] private bool looping;

		public bool isPlaying { get { return looping || Time.time < clipEnd || Time.time < oneShotEnd; } }

		private static float Length (AudioClip clip, float pitch) { return clip == null ? 0 : clip.length / Math.Max(Math.Abs(pitch), 0.01f); }

		public void Play ()
		{
			looping = loop && clip != null;
			clipEnd = Time.time + Length(clip, pitch);
		}

		public void Stop () { looping = false; clipEnd = oneShotEnd = -1; }

		public void PlayOneShot (AudioClip clip, float volumeScale = 1) { oneShotEnd = Math.Max(oneShotEnd, Time.time + Length(clip, pitch)); }
	}

	/// <summary>
	/// The ears of the scene, found by the game to measure distances to sources.
	/// </summary>
	public sealed class AudioListener : Behaviour { }
}
