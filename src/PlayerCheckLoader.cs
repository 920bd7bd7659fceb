/*
 * Loads the scene named by scene when no eFPS_Controller exists, deciding only on the first
 * enabled Awake, since the static TestCount survives scene loads.
 */
using UnityEngine;

[AddComponentMenu("Scripts/PlayerCheckLoader")]
public class PlayerCheckLoader : MonoBehaviour
{
	public static int TestCount = 0;
	
	public string scene = "Prototype";
	
	void Awake()
	{
		// Awake also runs on a component disabled in the Inspector, hence this check.
		if(!enabled)
			return;
		
		eFPS_Controller player = FindObjectOfType(typeof(eFPS_Controller)) as eFPS_Controller;
		
		if(TestCount == 1)
			return;
		
		TestCount ++;
		
		if(player == null)
			Application.LoadLevel(scene);
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
}
