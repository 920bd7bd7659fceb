/*
 * Each time the assigned weapon fires, every non-null entry in shells is retrieved through
 * AssetCache, placed at this object's position, restored, and then launched along this object's
 * forward axis with a random speed and spin.
 */
using UnityEngine;
using Lornedor;
using Lornedor.Caches;

[AddComponentMenu("Scripts/eFPS_ShellEjector")]
public class eFPS_ShellEjector : eMonobehaviour 
{
	public eFPS_Weapon weapon;
	public eFPS_Shell[] shells = new eFPS_Shell[0];
	public Vector2 force = new Vector2(1f, 3f);
	public Vector3 torqueMin = Vector3.zero;
	public Vector3 torqueMax = Vector3.one;

	private void Awake ()
	{
		eMonobehaviour_Awake();
		// The subscription is made in Awake, so weapon must already be assigned when this
		// component wakes.
		weapon.event_Fired.Subscribe(Spawn);
	}

	public void Spawn()
	{
		Vector3 direction = Transform.TransformDirection(Vector3.forward);
		foreach (eFPS_Shell shell in shells)
			Spawn(shell, direction);
	}

	private void Spawn (eFPS_Shell shell, Vector3 direction)
	{
		if (shell == null)
			return;
		shell = (eFPS_Shell) AssetCache.Retrieve(shell);
		if (shell == null)
			return;
		shell.Transform.position = Transform.position;
		shell.Restore();
		// VelocityChange sets the push as a direct change in velocity, so the shell's mass has no
		// effect.
		shell.Rigidbody.AddForce(direction * Randomize.Float(force), ForceMode.VelocityChange);
		shell.Rigidbody.AddTorque(Randomize.Vector3(torqueMin, torqueMax), ForceMode.VelocityChange);
  }
}
