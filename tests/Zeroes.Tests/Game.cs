using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** A fresh start of the game for a test, with the example's scenes, driven as a player would. */
public static class Game
{
	/** Vibration looks the vibrator up once a run, as on a phone; the games below change platform within one run. */
	static Game()
	{
		// The platform has to be Android before the class constructor below runs, so that
		// Vibration's one-time lookup sees Android.
		Application.platform = RuntimePlatform.Android;
		RuntimeHelpers.RunClassConstructor(typeof(Vibration).TypeHandle);
	}

	/** Starts the game in a scene and lets it settle (the dots of a level grow in over two seconds). */
	public static Player Start(string scene = "menu", bool touch = false)
	{
		Engine.Reset();
		Engine.Output = null;
		StaticVariables.showForegrond = false;
		StaticVariables.touchInputEnabled = true;
		LevelRestartsCounter.restartsToZero();
		// These private statics survive scene loads and earlier tests in the process. Resetting
		// them gives each test zero elapsed time and a run that has not started yet.
		typeof(scr_ScalableTime).GetField("totalTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		typeof(scr_AppStartsCounter).GetField("wasStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Player player = new Player(touch);
		Player.Boot(scene);
		Engine.RunSeconds(2);
		return player;
	}

	/** Solves sc_W1Lvl02: ÷4 on the left dot, ×(-1) on the right one, +2 on both. */
	public static void SolveLevelTwo(Player player)
	{
		player.Drag("obj_Operator1", new Vector2(-5, 0));
		player.Drag("obj_Operator2", new Vector2(5, 0));
		player.Drag("obj_Operator3", new Vector2(0, 0));
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	public static bool Logged(string start) { return Engine.Log.Any(line => line.StartsWith(start)); }

	public static int State(string level) { return new scr_SaveLoadLevels().getPlatformSaveSystem().getState(level); }
}
