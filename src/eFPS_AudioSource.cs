/*
 * Plays one-shot clips on the attached AudioSource, either now or after a delay. Delayed clips are
 * queued as AudioEvents with running timers; ProcessList plays the ones that are done and disables
 * the component once the queue is empty, and PlayOneShot with a positive delay re-enables it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("eFPS/AudioSource")]
[RequireComponent(typeof(AudioSource))]
public class eFPS_AudioSource : eFPS_Monobehaviour
{
	public class AudioEvent
	{
		public AudioClip audioClip;

		public eFPS_Monobehaviour.Timer timer = new Timer();

		public AudioEvent(AudioClip audioClip, float delay)
		{
			this.audioClip = audioClip;

			timer.Begin(delay);
		}
	}

	[System.NonSerialized]
	public AudioSource source;

	private List<AudioEvent> eventsList = new List<AudioEvent>();
	private List<AudioEvent> removeList = new List<AudioEvent>();

	void Awake()
	{
		// get reference

		source = audio;
	}

	void Start()
	{
		// Running once here turns the component off at start when nothing is queued.
		ProcessList();
	}

	void Update()
	{
		ProcessList();
	}

	void ProcessList()
	{
		foreach(AudioEvent audioEvent in eventsList)
		{
			if(!audioEvent.timer.isDone)
				continue;

			removeList.Add(audioEvent);
		}

		// Done events are gathered first because removing from eventsList inside its own foreach
		// would throw.
		foreach(AudioEvent audioEvent in removeList)
		{
			eventsList.Remove(audioEvent);

			Execute(audioEvent.audioClip);
		}

		removeList.Clear();

		if(eventsList.Count > 0)
			return;

		enabled = false;
	}

	public void PlayOneShot(AudioClip audioClip)
	{
		Execute(audioClip);
	}

	public void PlayOneShot(AudioClip audioClip, float delay)
	{
		if(delay <= 0.0f)
		{
			Execute(audioClip);
			
			return;
		}
		
		enabled = true;

		eventsList.Add(new AudioEvent(audioClip, delay));
	}

	private void Execute(AudioClip audioClip)
	{
		if(audioClip == null)
			return;

		source.PlayOneShot(audioClip);
	}
}
