/*
 * Plays the Level fight and checks the boss's state numbers, life, colliders, spawned objects and
 * sound lines. Each test starts with Fight, plays frames with the hero kept on the terrain and
 * reads the boss's fields between them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest {

	[Fact]
	public void TheBossChasesSpinsAndSummonsEachAttackWithItsSoundOnce() {
		Fight();
		Assert.Equal(1, Boss.estado);
		float z = One("Boss").transform.position.z;
		Play("10 Hero>Terrain");
		// Ten frames move the boss 0.8 on z: 0.08 a frame, or 4 units a second at the 0.02 step.
		Assert.Equal(z - 0.8f, One("Boss").transform.position.z, 3);
		int spins = 0, summons = 0, before = Boss.estado;
		// Loops until a summon (state 4) has begun and ended; each entry into 2 or 3 counts as one
		// spin.
		while (summons == 0 || Boss.estado == 4) {
			Play("1 Hero>Terrain");
			int now = Boss.estado;
			if (now != before && (now == 2 || now == 3)) spins++;
			if (now != before && now == 4) summons++;
			bool spinning = (now == 2 || now == 3) && !Boss.antelacion;
			// Both side colliders are on exactly while the boss spins past its antelacion phase;
			// during antelacion the green particles show instead.
			Assert.Equal(spinning, Boss.BoxColliderRight.enabled && Boss.BoxColliderLeft.enabled);
			Assert.Equal((now == 2 || now == 3) && Boss.antelacion, One("GreenParticles").activeSelf);
			before = now;
		}
		Assert.True(spins > 0);
		Assert.Equal((spins, spins), (Count("sound spin-whoosh"), Count("sound boss-spin-roar")));
		Assert.Equal(1, Count("sound boss-summon"));

		One("Hero").transform.position = One("Boss").transform.position + new Vector3(0, 0, -2);
		Until(() => Boss.estado == 0);
	}

	[Fact]
	public void EachCycleAChasingBossAttacksAndAnAttackingOneStops() {
		Fight();
		for (int cycle = 0; cycle < 16; cycle++) {
			// Waits for the frame the timer reaches its duration, so the one frame played next is
			// where the boss picks its new state.
			Until(() => Boss.timer == Boss.timeduration);
			int before = Boss.estado;
			Play("1 Hero>Terrain");
			// An idle boss may pick any of chase and the attacks.
			if (before != 0) Assert.Contains(Boss.estado, before == 1 ? new[] { 2, 3, 4 } : new[] { 0, 1 });
		}
	}

	[Fact]
	public void SwordHitsTakeTheBossDownToItsDeathAndTheWinnerScene() {
		Fight();
		Play("10 Hero>Terrain Sword Sword>Boss");
		Assert.Equal(75, Boss.vida);
		Assert.Equal(77f, Get<RectTransform>("BossBar").sizeDelta.x);
		Play("30 Hero>Terrain");
		for (int i = 0; i < 3; i++) Hit();
		// The first hit left 75, and each Hit takes 25, so three more reach 0 and state 5.
		Assert.Equal((5, 0), (Boss.estado, Boss.vida));
		Assert.True(One("Congratulations").activeSelf && One("Explosion").activeSelf);
		Assert.True(Count("sound boss-death") >= 1);
		string clock = Get<Text>("Clock").text;
		float lava = One("Lava").transform.position.y;
		// After the death the clock and lava stay frozen; the overlay turns opaque between 350 and
		// 420 frames later, and the Winner scene loads within 60 more.
		Play("350 Hero>Terrain");
		Assert.Equal(clock, Get<Text>("Clock").text);
		Assert.Equal(lava, One("Lava").transform.position.y);
		Assert.False(Get<ControlAlpha>("Black").opaco);
		Play("70 Hero>Terrain");
		Assert.True(Get<ControlAlpha>("Black").opaco);
		Assert.Equal("Level", Engine.scene);
		Play("60 Hero>Terrain");
		Assert.Equal("Winner", Engine.scene);
	}

	[Fact]
	public void ASummonDropsFiveRocksThatBurstOnTheTerrain() {
		Fight();
		var dropper = Get<LeaveRocks>("Rocks");
		Until(() => dropper.lanzar);
		Play("29 Hero>Terrain");
		// Five rocks appear on the 30th frame after lanzar turns true.
		Assert.Empty(Engine.Named("Roca(Clone)"));
		Play("1 Hero>Terrain");
		var rocks = Engine.Named("Roca(Clone)").ToList();
		Assert.Equal(5, rocks.Count);
		foreach (var p in rocks.Select(r => r.transform.position))
			Assert.True(p.x >= -13 && p.x <= 21 && p.y >= 27 && p.y <= 39 && p.z >= -10 && p.z <= 9);
		Play("1 Hero>Terrain Roca(Clone)>Terrain");
		var rock = rocks[0].GetComponent<rockdestroy>();
		Assert.True(rock.impacto && !rock.steam.activeSelf && rock.Explotion.activeSelf);
		Assert.All(rock.RockParts, part => Assert.True(part.GetComponent<CapsuleCollider>().enabled));
		// The burst rocks last 40 frames after the impact.
		Play("39 Hero>Terrain");
		Assert.Equal(5, Engine.Named("Roca(Clone)").Count());
		Play("1 Hero>Terrain");
		Assert.Empty(Engine.Named("Roca(Clone)"));
	}

	[Fact]
	public void TheSwordTouchingTheBossMakesASparkGoneAfterSixteenFrames() {
		Fight();
		Play("1 Hero>Terrain Sword");
		Play("1 Hero>Terrain Sword>Boss");
		Assert.Equal(1, Count("made Spark(Clone) at (0.8, 1.0, -6.3)"));
		// The spark lasts the frame it is made and 15 more.
		Play("15 Hero>Terrain");
		Assert.Single(Engine.Named("Spark(Clone)"));
		Play("1 Hero>Terrain");
		Assert.Empty(Engine.Named("Spark(Clone)"));
	}
}
