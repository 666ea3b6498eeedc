using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the example's scenes and plays typed input lines, keeping what the game prints.</summary>
public abstract class GameTest {
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		Console.SetOut(output);
	}

	protected static void Open(string scene) { Game.Start(scene); }
	protected static void Play(string line) { Game.Play(line); }
	protected static GameObject One(string name) { return Engine.Named(name).First(); }
	protected static T Get<T>(string name) { return One(name).GetComponent<T>(); }
	protected static Player Hero { get { return Get<Player>("Hero"); } }
	protected static Enemy Boss { get { return Get<Enemy>("Boss"); } }

	/// <summary>The fight, past the intro, with the hero on the ground.</summary>
	protected static void Fight() {
		Open("Level");
		Play("202 Hero>Terrain");
	}

	/// <summary>A swing of the sword that touches the boss, then the hero back to idle.</summary>
	protected static void Hit() {
		Play("10 Hero>Terrain Sword Sword>Boss");
		Play("30 Hero>Terrain");
	}

	/// <summary>Plays frame by frame until the condition holds.</summary>
	protected static void Until(Func<bool> condition) {
		for (int i = 0; i < 3000 && !condition(); i++) Play("1 Hero>Terrain");
		Assert.True(condition());
	}

	/// <summary>How many times the game printed this line.</summary>
	protected int Count(string line) {
		return output.ToString().Split('\n').Count(l => l.Trim() == line);
	}

	protected string[] Lines(string prefix) {
		return output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).ToArray();
	}
}
