/*
 * Each test starts the game as the host program does, with a save file of its own, and plays it
 * through the host's commands.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {

	readonly string save = Path.GetTempFileName();

	protected GameTest () {
		PlayerPrefs.FilePath = save;
		Engine.Reset();
		Scenes.Start();
		Engine.Frame();
	}

	public void Dispose () {
		File.Delete(save);
	}

	protected static MainController Main { get { return MainController.instance; } }

	protected static void Play (params string[] commands) {
		foreach (string command in commands)
			Program.Do(command);
	}

	// Loads a scene as the scripts do; it is there on the next frame.
	protected static void Open (string scene) {
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Day (int act, float day) {
		PlayerPrefs.SetInt("Act", act);
		PlayerPrefs.SetFloat("Day", day);
		Open("game");
	}

	protected static T Find<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text (string name) {
		return Find<Text>(name).text;
	}

	protected static bool Shown (string name) {
		return GameObject.Find(name).transform.localScale.x != 0f;
	}

	// What the game prints or logs as an error while the action runs.
	protected static string Log (Action action) {
		TextWriter output = Console.Out, error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try {
			action();
		} finally {
			Console.SetOut(output);
			Console.SetError(error);
		}
		return log.ToString();
	}
}
