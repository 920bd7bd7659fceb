/*
 * At Awake, stores this object's component found by the type name "Halo"; the enable and disable
 * hooks are empty.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Halo")]
public class Halo : MonoBehaviour 
{
	public Component halo;
	
	private void Awake () 
	{
		halo = GetComponent("Halo");
	}
	
	private void OnEnable () 
	{
	}
	
	private void OnDisable () 
	{
	}
}
