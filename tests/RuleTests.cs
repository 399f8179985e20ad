/*
 * Each test starts a level under keyboard control, sets up targets, bullets or enemies by hand,
 * then steps the engine frame by frame and checks the state that the player's missile icons,
 * lock-ons, lasers, smoke and formations leave behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, where a slip would break them quietly.</summary>
public class RuleTests
{
	[Fact]
	public void AtMostTenLocksOneAFrameAndNoneBeyondMaxRange()
	{
		Start(2, ControlMethod.Keyboard);
		Find("Spawner").SetActive(false);
		GameObject far = Spawn("Target", 0, 0.5f, 20);
		// Twelve targets at distance 10, two more than the icons, along x from -0.6 to 0.5, while
		// the one at 20 must never gain a lock.
		for (int i = 0; i < 12; i++) Spawn("Target", i * 0.1f - 0.6f, 0.5f, 10);
		tk2dSprite[] icons = Get<TargetLocker>("Player").bulletIcons;
		Engine.Step();
		// After one step exactly one icon has emptied, so locks come one per frame.
		Assert.Single(icons, icon => icon.spriteName == "missile-empty-icon");
		Engine.Step();
		Assert.Equal(2, icons.Count(icon => icon.spriteName == "missile-empty-icon"));
		// Half a second is 30 frames, more than enough to fill all icons.
		Wait(0.5f);
		Assert.All(icons, icon => Assert.Equal("missile-empty-icon", icon.spriteName));
		Assert.Equal(10, All("LockOn").Length);
		Assert.DoesNotContain(All("LockOn"), lockOn => lockOn.transform.parent == far.transform);
	}

	[Fact]
	public void ALaserWhoseTargetIsPooledBeforeItArrivesEndsWithoutAHit()
	{
		Start(2, ControlMethod.Keyboard);
		Find("Spawner").SetActive(false);
		GameObject target = Spawn("Target", 0, 0.5f, 10);
		Engine.Step();
		target.transform.position = new Vector3(5, 0.5f, 10);
		Assert.True(Until(() => Find("HomingLaser"), 1));
		GameObject laser = Find("HomingLaser");
		// The target is pooled while the laser is still flying toward it.
		CacheManager.Cache(target);
		Wait(0.1f);
		Assert.False(laser.activeSelf);
		Assert.Null(Find("Spark"));
	}

	[Fact]
	public void ASecondTouchAfterTwentySecondsCountsAsAFirst()
	{
		Start(1, ControlMethod.Keyboard);
		Levels.Get<Enemy>(Prefab("Enemy")).fireChance = 0;
		GameObject craft = Find("Player");
		ParticleSystem smoke = Levels.Get<PlayerController>(craft).hitSmoke;
		Spawn("Bullet", 0, 0.5f, 1);
		Wait(0.2f);
		Assert.True(smoke.enableEmission);
		// Twenty seconds is 1200 frames, after which the smoke is expected to stop.
		Wait(20);
		Assert.False(smoke.enableEmission);
		Spawn("Bullet", 0, 0.5f, 1);
		Wait(0.2f);
		Assert.True(craft.activeSelf);
		Assert.True(smoke.enableEmission);
	}

	[Fact]
	public void AFormationWhoseShipsAreAllGoneReturnsToThePoolAtOnce()
	{
		Start(1, ControlMethod.Keyboard);
		Assert.True(Until(() => Find("Formation"), 12));
		GameObject formation = Find("Formation");
		foreach (GameObject ship in All("Enemy")) ship.SendMessage("Hit");
		Engine.Step();
		Assert.False(formation.activeSelf);
	}
}
