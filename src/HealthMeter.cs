/*
 * Fills to player health over starting health, clamped 0–1, and to 0 without a player.
 */
using UnityEngine;
using Lornedor;
using D2;

[AddComponentMenu("Scripts/HealthMeter")]
public class HealthMeter : NGUI_FilledSprite
{
	void Update()
	{
		delta = Health.Player == null ? 0 : Mathf.Clamp01(Health.Player.current / Health.Player.starting);
	}
}
