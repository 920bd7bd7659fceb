/*
 * Plays an AudioSource while this component is enabled and stops it when disabled, falling back to
 * the GameObject's own source.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AudioLoopBehaviour")]
public class AudioLoopBehaviour : MonoBehaviour
{
	public AudioSource source;
	
	void Awake()
	{
		if(source == null)
			source = audio;
	}
	
	void Start()
	{
	}
	
	void OnEnable()
	{
		if(source == null)
			return;
		
		source.Play();
	}
	
	void OnDisable()
	{
		if(source == null)
			return;
		
		source.Stop();
	}
}
