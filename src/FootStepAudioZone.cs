/*
 * Maps trigger colliders to footstep clip sets through a static table that FootStepAudioSource
 * queries by collider. Each zone registers the first collider found on itself or its children in
 * Awake and removes its entry in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Audio/FootStep/Zone")]
public class FootStepAudioZone : MonoBehaviour
{
	public Collider m_collider;
	public FootStepAudioClips m_audio;

	private static Dictionary<Collider, FootStepAudioZone> GlobalTable = new Dictionary<Collider, FootStepAudioZone>();
	
	public static FootStepAudioZone Find(Collider collider)
	{
		FootStepAudioZone zone = null;
		
		GlobalTable.TryGetValue(collider, out zone);
		
		return zone;
	}
	
	private void Awake()
	{
		m_collider = GetComponentInChildren<Collider>();
			
		if(m_collider == null)
			return;
		
		if(m_audio == null)
			return;
		
		// A collider already claimed keeps its first zone, and later zones on it are not
		// registered.
		if(GlobalTable.ContainsKey(m_collider))
			return;
		
		GlobalTable.Add(m_collider, this);
		
		Debug.Log("Zone Added:", this);
	}
	
	private void OnDestroy()
	{
		if(m_collider == null)
			return;
		
		if(m_audio == null)
			return;
		
		// Only the zone that registered the collider removes its entry.
		if(Find(m_collider) != this)
			return;
		
		GlobalTable.Remove(m_collider);
	}
}
