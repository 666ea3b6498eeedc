/*
 * Checks the hero's running, jumping, sword, damage and footsteps in the Level fight by holding
 * axes and buttons for frame counts, then reading the Player fields, the rigidbody velocity and
 * the sound lines. A button counts as pressed only on the first frame it is held, so a repeated
 * press needs a frame without it in between.
 */
using UnityEngine;
using Xunit;

public class HeroTests : GameTest {

	static Vector3 Velocity { get { return Get<Rigidbody>("Hero").velocity; } }

	[Fact]
	public void TheHeroRunsTurningTowardThePressedDirection() {
		Fight();
		Play("30 Hero>Terrain Vertical=1");
		Assert.Equal((1, 1), (Hero.estado, Hero.direction));
		Assert.Equal(1f, One("Hero").transform.forward.z, 2);
		// Full speed is 10; the diagonal below splits it as 10 / √2 ≈ 7.07 on each of x and z.
		Assert.Equal(10f, Velocity.z, 2);
		Play("1 Hero>Terrain Vertical=0");
		Play("40 Hero>Terrain Horizontal=1 Vertical=-1");
		Assert.Equal((1, 7), (Hero.estado, Hero.direction));
		Assert.Equal(7.07f, Velocity.x, 1);
		Assert.Equal(-7.07f, Velocity.z, 1);

		One("Hero").transform.position = new Vector3(3, 1, -8);
		// With the hero moved to x = 3, forty frames of camera input bring Centro and Camaras over
		// x = 3 and turn Camaras to a 196° yaw.
		Play("40 Hero>Terrain HorizontalJoystickCamera=1");
		Assert.Equal(3f, One("Centro").transform.position.x, 3);
		Assert.Equal(3f, One("Camaras").transform.position.x, 1);
		Assert.Equal(196f, One("Camaras").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void OpposingKeysDropTheRunToIdle() {
		Fight();
		Play("20 Hero>Terrain Vertical=1");
		Play("2 Hero>Terrain Vertical=-1");
		Assert.Equal((0, 0), (Hero.estado, Hero.adelante));
	}

	[Fact]
	public void TheHeroJumpsFromTheGroundWithAlternatingVoices() {
		Fight();
		Play("2 Hero>Terrain Jump");
		Assert.Equal(2, Hero.estado);
		// The take-off speed is √40 ≈ 6.32 upward.
		Assert.Equal(Mathf.Sqrt(40), Velocity.y, 3);
		Play("1 Hero>Terrain");
		// Pressed again in the air after a frame's release, Jump plays no second voice; the next
		// voice only follows the landing.
		Play("1 Hero>Terrain Jump");
		Play("1 Hero>Terrain");
		Assert.Equal(1, Count("sound hero-jump-1"));
		Assert.Equal(0, Count("sound hero-jump-2"));
		Play("30 Hero>Terrain");
		Assert.Equal(0, Hero.estado);
		Play("2 Hero>Terrain Jump");
		Assert.Equal(1, Count("sound hero-jump-2"));

		// Off the terrain's edge, and over a wall, no terrain lies just below: the hero falls (5).
		Play("40 Hero>Terrain");
		foreach (var over in new[] { new Vector3(50, 0.1f, -8), new Vector3(0, 10.1f, 30) }) {
			One("GroundCheck").transform.position = over;
			Play("2");
			Assert.Equal(5, Hero.estado);
			One("GroundCheck").transform.position = new Vector3(0, 0.1f, -8);
			Play("2 Hero>Terrain");
			Assert.Equal(0, Hero.estado);
		}
	}

	[Fact]
	public void TheSwordSwingsAndSlicesWhenPressedAgain() {
		Fight();
		Play("2 Hero>Terrain Sword");
		Assert.Equal(3, Hero.estado);
		Assert.True(One("Sword").activeSelf);
		Assert.Equal((1, 1), (Count("sound hero-attack"), Count("sound sword-swing")));
		Play("1 Hero>Terrain");
		// Released for a frame, then pressed again while the swing still runs, Sword turns the
		// swing into a slice.
		Play("1 Hero>Terrain Sword");
		Play("40 Hero>Terrain");
		Assert.Equal(1, Count("sound hero-slice"));
		Assert.Equal(1, Count("sound sword-swing-2"));
		Assert.Equal(3, Hero.estado);
		Play("30 Hero>Terrain");
		Assert.Equal(0, Hero.estado);
		Assert.False(One("Sword").activeSelf);
	}

	[Fact]
	public void ASliceNeedsSwordPressedAgainBeforeTheSwingEnds() {
		Fight();
		Play("2 Hero>Terrain Sword");
		Play("40 Hero>Terrain");
		Assert.Equal(0, Hero.estado);
		// Once the swing has ended, a new press starts a second attack rather than a slice.
		Play("40 Hero>Terrain Sword");
		Assert.Equal(2, Count("sound hero-attack"));
		Assert.Equal(0, Count("sound hero-slice"));
	}

	[Fact]
	public void FireArmsAndLavaHurtTheHeroUntilItDies() {
		Fight();
		Until(() => One("FireLeft").activeSelf && Boss.BoxColliderRight.enabled);
		Play("1 Hero>Terrain Hero>FireLeft");
		Assert.Equal(800, Hero.vida);
		// The first frame on the fire took 200 of the 1000; three more frames take 15. The bar is
		// 103 wide at full life, so 785 gives 80.855.
		Play("3 Hero>Terrain Hero>FireLeft");
		Assert.Equal(785, Hero.vida);
		Assert.Equal(785 * 103f / 1000, Get<RectTransform>("HeroBar").sizeDelta.x, 3);
		Play("3 Hero>Terrain Hero>ArmRight");
		Assert.Equal(785, Hero.vida);
		Play("1 Hero>Terrain");
		Play("3 Hero>Terrain Hero>ArmRight");
		Play("1 Hero>Terrain");
		Play("3 Hero>Terrain Hero>ArmRight");
		// The arm contact right after the fire leaves 785; the two later contacts, each after a
		// frame apart, take 240 together.
		Assert.Equal(545, Hero.vida);

		Play("1 Hero>Terrain Hero>Lava");
		Assert.Equal(0, Hero.vida);
		Assert.Equal(1, Count("sound lava-burn"));
		Assert.True(One("Burned").activeSelf);
		Play("90 Hero>Terrain");
		// The lava empties the life at once; the death state comes within 90 frames, the overlay
		// darkens within 20 more, and gameover loads within 100 after that.
		Assert.Equal(4, Hero.estado);
		Assert.Equal(1, Count("sound hero-death"));
		Assert.False(Get<ControlAlpha>("Black").opaco);
		Play("20 Hero>Terrain");
		Assert.True(Get<ControlAlpha>("Black").opaco);
		Assert.Equal("Level", Engine.scene);
		Play("100 Hero>Terrain");
		Assert.Equal("gameover", Engine.scene);
	}

	[Fact]
	public void NothingHurtsTheHeroOnceTheBossIsDead() {
		Fight();
		for (int i = 0; i < 4; i++) Hit();
		Assert.Equal(5, Boss.estado);
		Play("3 Hero>Terrain Hero>Lava Hero>FireLeft Hero>ArmRight");
		// Life stays at its full 1000 while the boss is dead, though the lava sound is still
		// printed once.
		Assert.Equal(1000, Hero.vida);
		Assert.Equal(1, Count("sound lava-burn"));
	}

	[Fact]
	public void FootstepsAlternateOncePerLoopOfTheRunClip() {
		Fight();
		// 100 frames are 2 seconds at the 0.02 step, giving three left-right pairs.
		Play("100 Hero>Terrain Vertical=1");
		var steps = Lines("sound step-");
		Assert.Equal(new[] { "sound step-left", "sound step-right", "sound step-left", "sound step-right", "sound step-left", "sound step-right" }, steps);
	}
}
