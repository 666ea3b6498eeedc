/*
 * Opens single scenes and checks scene changes, quitting, the Level intro, the clock and lava,
 * pause, the fading overlay, the water material and the camera rig's wall test. Scene loads go
 * through Engine.Request, and each test reads Engine.scene after the frames that follow.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest {

	[Fact]
	public void JumpOnTheTitleLoadsTheLevelThroughTheLoadingScene() {
		Open("Title");
		Play("1 Jump");
		Assert.Equal("Loading", Engine.scene);
		var indicator = One("Indicator").transform;
		// The Loading scene moves on to Level after one frame, in which the indicator turns 2°.
		Play("1");
		Assert.Equal("Level", Engine.scene);
		Assert.Equal(2f, indicator.eulerAngles.y, 3);

		Open("Winner");
		Get<loadscene>("Menu").loadlevel();
		Play("1");
		Assert.Equal("Title", Engine.scene);
	}

	[Fact]
	public void ALevelNameWithNoSceneLeavesTheGameWhereItIs() {
		Open("Title");
		Get<loadscene>("Menu").level = "Nowhere";
		Play("1 Jump");
		Assert.Equal("Title", Engine.scene);
		Assert.Equal(1, Count("error: no scene named 'Nowhere'"));
	}

	[Fact]
	public void EscapeQuitsFromEveryScene() {
		foreach (var scene in new[] { "Title", "Level", "Winner", "gameover" }) {
			Open(scene);
			Play("1 Escape");
			Assert.True(Engine.quit, scene);
		}
		// Application.Quit prints "quit" on each call, and the output is kept for the whole test,
		// so four scenes give four lines.
		Assert.Equal(4, Count("quit"));
	}

	[Fact]
	public void TheIntroSwitchesCamerasThenStartsTheFight() {
		Open("Level");
		string[] cameras = { "Camera1", "Camera2", "Camera3", "MainCamera" };
		// Each pair is the frames to play and the index of the one camera that must then be
		// active: 50, 1, 50 and 50 frames.
		foreach (var (frames, active) in new[] { (50, 0), (1, 1), (50, 2), (50, 3) }) {
			Play(frames + "");
			for (int i = 0; i < 4; i++) Assert.Equal(i == active, One(cameras[i]).activeSelf);
		}
		// Frame 181 enables the fight; the intro panel hides on frame 201.
		Play("29");
		Assert.False(Hero.enabled);
		Play("1");
		Assert.True(Hero.enabled && Boss.enabled && Get<AudioSource>("Music").enabled && One("HUD").activeSelf);
		Play("19");
		Assert.True(One("Intro").activeSelf);
		Play("1");
		Assert.False(One("Intro").activeSelf);
	}

	[Fact]
	public void TheClockCountsDownAndTheLavaRises() {
		Open("Level");
		Play("1500");
		// 1500 frames are 30 seconds at 0.02; by 3100 the clock reads 0 and the lava stands at
		// twice its earlier height.
		Assert.Equal("30", Get<Text>("Clock").text);
		Assert.Equal(1.715f, One("Lava").transform.position.y, 3);
		Play("1600");
		Assert.Equal("0", Get<Text>("Clock").text);
		Assert.Equal(3.43f, One("Lava").transform.position.y, 2);
	}

	[Fact]
	public void PauseStopsThePhysicsStepAndASecondPressRestartsIt() {
		Fight();
		Play("1 Hero>Terrain Pause");
		Assert.Equal(0, Time.timeScale);
		var timer = Get<GlobalTimer>("Timer");
		// With timeScale 0, the timer, the boss's z and the walk clip's time must stay fixed for
		// 50 frames.
		float clock = timer.tiempo, boss = One("Boss").transform.position.z, intro = Get<Animation>("BossModel")["walk"].time;
		Play("50 Hero>Terrain");
		Assert.Equal(clock, timer.tiempo);
		Assert.Equal(boss, One("Boss").transform.position.z);
		Assert.Equal(intro, Get<Animation>("BossModel")["walk"].time);
		Play("1 Hero>Terrain Pause");
		Assert.Equal(1, Time.timeScale);
		Play("10 Hero>Terrain");
		Assert.True(timer.tiempo < clock && One("Boss").transform.position.z < boss);
	}

	[Fact]
	public void TheOverlayFadesInAndBackToOpaque() {
		Open("Title");
		var black = Get<Image>("Black");
		Play("1");
		// One frame lowers alpha by 0.02, one unit a second, so 60 frames clear it and 60 more
		// fill it again.
		Assert.Equal(0.98f, black.color.a, 3);
		Play("60");
		Assert.True(black.color.a <= 0.001f);
		Get<ControlAlpha>("Black").opaco = true;
		Play("60");
		Assert.True(black.color.a >= 0.999f);
	}

	[Fact]
	public void TheWaterScrollsAndItsCutoffSwingsBetweenItsLimits() {
		Open("Level");
		var material = Get<MeshRenderer>("Water").material;
		Play("10");
		// Ten frames are 0.2 seconds: the bump map scrolls 0.09 a second on x and the main texture
		// 0.18 on y.
		Assert.Equal(0.018f, material.GetTextureOffset("_BumpMap").x, 4);
		Assert.Equal(0.036f, material.GetTextureOffset("_MainTex").y, 4);
		float last = material.GetFloat("_cutoff"), low = last, high = last;
		int turns = 0, way = 1;
		for (int i = 0; i < 450; i++) {
			Play("1");
			float now = material.GetFloat("_cutoff");
			// A turn is a change of sign in the step; four turns in 450 frames, all within about
			// 0.2 to 0.4, show the cutoff swinging.
			if ((now - last) * way < 0) { turns++; way = -way; }
			low = System.Math.Min(low, now);
			high = System.Math.Max(high, now);
			last = now;
		}
		Assert.True(turns >= 4 && low > 0.197f && high < 0.403f);
	}

	[Fact]
	public void AWallNearTheCameraSetsActivoAndAlejadoClearsIt() {
		Fight();
		var rig = Get<isIn>("Camaras");
		Assert.False(rig.activo);
		// An open side: the left ray finds no wall.
		foreach (var wall in Engine.Named("Wall"))
			if (wall.transform.position.x == -30) wall.SetActive(false);
		Play("2 Hero>Terrain");
		Assert.False(rig.activo);
		foreach (var wall in Engine.Named("Wall"))
			if (wall.transform.position.z == -30) wall.transform.position = new Vector3(0, 5, -10);
		Play("2 Hero>Terrain");
		Assert.True(rig.activo);
		rig.alejado = true;
		Play("1 Hero>Terrain");
		Assert.False(rig.activo);
	}
}
