using D2;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// J7 / J8: damage through a child Hitbox lowers Health, death fires once and its xp reaches Progression.
	/// </summary>
	[Fact]
	public void HitboxDamageKillsOnceAndAwardsXP ()
	{
		GameObject enemy = new GameObject("Enemy");
		GameObject hitbox = Make("Hitbox", enemy.transform, typeof(BoxCollider), typeof(Hitbox));
		Health health = enemy.AddComponent<Health>();
		health.starting = 5;
		health.xp = 3;
		int deaths = 0, xp = Progression.XP;
		health.event_Death.Subscribe(() => deaths++);

		new Damage { amount = 2 }.ApplyTo(hitbox.GetComponent<Collider>());
		Assert.Equal(3, health.current);
		new Damage { amount = 10 }.ApplyTo(hitbox.GetComponent<Collider>());
		new Damage { amount = 1 }.ApplyTo(hitbox);
		Assert.Equal(0, health.current);
		Assert.Equal(1, deaths);
		Assert.Equal(xp + 3, Progression.XP);
	}
}
