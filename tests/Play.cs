using System;
using System.IO;
using GlobalInfo;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh game, as a new install would, and plays through the example's scenes and input.
public abstract class Play {
	protected StringWriter output = new StringWriter();

	protected Play () {
		// Log lines written to the console end up here, and tests check them as text.
		Console.SetOut(output);
		Engine.scenes = Scenes.Build;
		Engine.quit = false;
		Time.timeScale = 1f;
		Screen.width = 800;
		Screen.height = 480;
		// Static game state outlives a test, so every value the scenes read is set again.
		PlayerPrefs.SetInt("MaxLevel", 0);
		MainGameInfo.currentLevel = GameLevel.FirstStage;
		MainGameInfo.maxLevelIndex = 0;
		MainGameInfo.soundFlag = true;
		MainGameInfo.musicFlag = true;
		MainGameInfo.camFlag = false;
	}

	// Opens level 1 (the menu) or 2 (the game at the current mission) and runs its first frame.
	protected static void Open (int level) {
		Engine.Load(level);
		Run("wait 0.02");
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	protected static GameObject Find (string name) {
		return Scenes.Find(name);
	}

	protected static bool Active (string name) {
		return Find(name).activeInHierarchy;
	}

	protected static float Alpha (string name) {
		return Find(name).GetComponent<TweenAlpha>().value;
	}

	// Shoots down every enemy of the stage (1..5) and waits until the level-clear panel is up.
	protected static void ClearStage (int stage, int enemies) {
		for (int e = 1; e <= enemies; e++) {
			Run("destroy enemy" + stage + "_" + e);
		}
		// The extra 0.2 s goes past the 3 s delay, so the clear panel is up and time has stopped.
		Run("wait 3.2");
	}
}
