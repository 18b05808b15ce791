/*
 * Sets up xUnit game runs. Each Game points GAME_DATA at a folder (a new temp one unless given),
 * sends Engine output into its log, then builds a Host for the scene and seed. Restart quits the
 * host and starts a new Game on the same folder. Tests run one at a time because the variable and
 * Engine.output are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host on a fresh GAME_DATA folder and keeps what the game logs.</summary>
public class Game
{
	public readonly Host host;
	public readonly List<string> log = new List<string>();
	public readonly string data;

	public Game(string scene = "main", string dataFolder = null, int seed = 1)
	{
		// The "N" format gives 32 hex digits without hyphens, so each default folder path is
		// distinct.
		data = dataFolder ?? Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		// Set before the Host is built so startup messages are captured too.
		Engine.output = log.Add;
		host = new Host(scene, seed);
	}

	/// <summary>A second start: the tutorial ran on the first, so every button is the player's.</summary>
	public static Game Second(string scene = "main")
	{
		return new Game().Restart(scene);
	}

	/// <summary>A later start on the same folder.</summary>
	public Game Restart(string scene = "main")
	{
		host.Quit();
		// The new Game gets the default seed 1, not the earlier seed.
		return new Game(scene, data);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) host.Do(c);
	}

	public string Screen() { return Host.Show(); }

	public static playerProperties Pet { get { return playerProperties.myProp; } }

	public static Animator Anim { get { return upravleniePlayer.thisScr.myAnimator; } }

	/// <summary>
	/// Layer 0 is the Animator's base layer.
	/// </summary>
	public static bool State(string name) { return Anim.GetCurrentAnimatorStateInfo(0).IsName(name); }

	public bool Logged(string text) { return log.Exists(l => l.Contains(text)); }

	public static T Get<T>(string path) where T : class { return GameObject.Find(path).GetComponent<T>(); }

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
	}

	public static object Call(object target, string name, params object[] args)
	{
		return target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, args);
	}
}
