/*
 * Plays footstep clips chosen by the trigger zones the object stands in. Entering or leaving a
 * trigger looks up its FootStepAudioZone and updates a stack of zones; Set makes the most recently
 * entered zone's clips current, or defaultAudio when none remain, and Play picks one clip from the
 * current set.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Audio/FootStep/Audio Source")]
public class FootStepAudioSource : MonoBehaviour
{
	public FootStepAudioClips defaultAudio;
	public AudioSource audioSource;
	
	private FootStepAudioClips currentAudio;
	private List<FootStepAudioZone> zoneList = new List<FootStepAudioZone>();
	
	private void Awake()
	{
		currentAudio = defaultAudio;
	}
	
	private void OnTriggerEnter(Collider zoneCollider)
	{
		Add(FootStepAudioZone.Find(zoneCollider));
	}
	
	private void OnTriggerExit(Collider zoneCollider)
	{
		Remove(FootStepAudioZone.Find(zoneCollider));
	}
	
	public void Play()
	{
		if(audioSource == null)
			return;
		
		if(currentAudio == null)
			return;
		
		if(currentAudio.clipList.Count == 0)
			return;
		
		audioSource.PlayOneShot(currentAudio.clipList[Lornedor.Randomize.Integer(currentAudio.clipList.Count)]);
	}
	
	private void Add(FootStepAudioZone zone)
	{
		if(zone == null)
			return;
		
		zoneList.Add(zone);
		
		Set();
	}
	
	private void Remove(FootStepAudioZone zone)
	{
		if(zone == null)
			return;
		
		zoneList.Remove(zone);
		
		Set();
	}
	
	/// <summary>
	/// Example: entering A and then B gives B; leaving B returns to A; leaving A while still in B
	/// keeps B.
	/// </summary>
	private void Set()
	{
		if(zoneList.Count > 0)
			currentAudio = zoneList[zoneList.Count - 1].m_audio;
		else
			currentAudio = defaultAudio;
	}
}
