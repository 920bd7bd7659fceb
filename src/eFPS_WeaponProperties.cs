/*
 * Tracks a weapon's ammo as a count of rounds left (clipSize) against a capacity (clipSizeMax),
 * and exposes timing values. Fired removes one round without going below zero. Reloaded, and
 * Equiped when reloadOnEquip is set, refill the clip to capacity. The members are virtual, so
 * subclasses can change these rules.
 */
using UnityEngine;

using D2;
using D2.Inventory.Itemized;

[AddComponentMenu("eFPS/Weapon Properties")]
public class eFPS_WeaponProperties : MonoBehaviour, eFPS_WeaponInterface
{

	public int clipSize = 8;
	public int clipSizeMax = 8;
	public float reloadingTime = 1.0f;
	public float firingTime = 1.0f;
	public int roundsPerFire = 1;
	public bool reloadOnEquip = true;
	public bool autoReload = true;

	public virtual bool canReload {
		get {
			return (clipSize < clipSizeMax);
		}
	}
	public virtual bool mustReload {
		get {
			// Forces a reload only when autoReload is on and the clip is empty.
			return autoReload ? (clipSize <= 0) : false;
		}
	}
	public virtual bool hasAmmo {
		get {
			return (clipSize > 0);
		}
	}
	public virtual float reloadTime {
		get {
			return reloadingTime;
		}
	}
	public virtual float fireTime {
		get {
			return firingTime;
		}
	}
	public virtual int fireGroupSize {
		get {
			return roundsPerFire;
		}
	}
	public virtual void Fired()
	{
		clipSize--;
		if (clipSize <= 0) {
			clipSize = 0;
		}
	}
	public virtual void Reloaded()
	{
		clipSize = clipSizeMax;
	}

	public virtual void Equiped()
	{
		if (reloadOnEquip) {
			clipSize = clipSizeMax;
		}
	}

	public virtual void Unequiped()
	{

	}

}
