using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A set of footstep sounds for one kind of ground; a FootStepAudioSource plays one at random per step.
/// </summary>
public class FootStepAudioClips : ScriptableObject
{
	public List<AudioClip> clipList = new List<AudioClip>();
}
