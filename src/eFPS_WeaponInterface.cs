/*
 * Weapon contract: callers query its ammo and timing, then report firing, reloading and equipping
 * back to it.
 */
using UnityEngine;

public interface eFPS_WeaponInterface {
	bool canReload { get; }
	bool mustReload { get; }
	bool hasAmmo { get; }
	float reloadTime { get; }
	float fireTime { get; }
	int fireGroupSize { get; }
	void Fired ();
	void Reloaded ();
	void Equiped ();
	void Unequiped ();
}
