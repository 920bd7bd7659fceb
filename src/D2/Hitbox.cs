/*
 * Damage receiver on a collider whose damage event a parent Health handles.
 */
using UnityEngine;
using Lornedor;

namespace D2
{
	[AddComponentMenu("D2/Hitbox")]
	[RequireComponent(typeof(Collider))]
	public class Hitbox : DamageReceiver
	{
	}
}
