/*
 * Each test starts the game with Game.Start, which resets the engine and static state, boots a
 * scene and runs it for two seconds. The test then drives a Player or Input and checks scene
 * objects, PlayerPrefs, saved level states from Game.State, and the lines in Engine.Log. The
 * engine, Screen and PlayerPrefs are shared statics, so the tests depend on the assembly-wide
 * setting that turns off parallel test runs.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

/** One test for each job the game offers, played through the example's scenes. */
public class JobTests
{
	/// <summary>
	/// The world point of the left dot in sc_W1Lvl02, the dot that SolveLevelTwo divides by 4.
	/// </summary>
	static readonly Vector2 dotA = new Vector2(-5, 0);

	/// <summary>
	/// Reads the alpha of a TextMesh colour, which these tests use to tell whether a fading text is
	/// shown (near 1) or hidden (near 0).
	/// </summary>
	static float alpha(string name) { return GameObject.Find(name).GetComponent<TextMesh>().color.a; }

	[Fact]
	public void MenuCountsTheStartAndPlayGoesToTheFirstLevelWhileItIsLocked()
	{
		Player player = Game.Start();
		// The first menu start stores a start time.
		Assert.NotEqual("", PlayerPrefs.GetString("FirstStartTime"));
		// After the two settling seconds, the title is expected to be away from y 8.
		Assert.NotEqual(8f, GameObject.Find("obj_MainName").transform.position.y);
		// After 2.5 more seconds the Play button is expected to be scaled above 1.05.
		Engine.RunSeconds(2.5f);
		Assert.True(GameObject.Find("obj_Play").transform.localScale.x > 1.05f);

		player.Click("obj_Play");
		// One second lets the level load finish before loadedLevelName is read.
		Engine.RunSeconds(1);

		Assert.Equal("sc_W1Lvl01", Application.loadedLevelName);
		Assert.True(Game.Logged("Analytics: Music on"));
		// The scene change keeps the colour of the red menu section as the foreground colour.
		Assert.Equal((int)scr_ColorSetter.colorNumber.REDBACKGROUND, PlayerPrefs.GetInt("ForegroundColor"));
		// Game.Start clears wasStarted, so this is the first start of the run. Loading the menu
		// again in the same run must leave the count at 1.
		Engine.LoadScene("menu");
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("numberOfStarts"));
	}

	[Fact]
	public void SwipeSnapsToTheNextSectionAndTheBackgroundAndMusicFollowIt()
	{
		Player player = Game.Start();
		// Twice the world x of the right screen edge gives one section width. With the 23.7082
		// checked in the camera test, a section is about 47.416 units wide.
		float sectionWidth = 2 * Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

		// A 10-unit mouse drag to the left is enough to move on to the next section.
		player.Drag(new Vector2(0, 5), new Vector2(-10, 5));

		Assert.Equal(-sectionWidth, GameObject.Find("SwipeControler").transform.position.x, 3);
		Assert.Equal((int)scr_ColorSetter.colorNumber.BLUEBACKGROUND, GameObject.Find("obj_Background").GetComponent<scr_ColorSetter>().getColor());
		// Track 0 is expected to play while the blue section is shown.
		Assert.True(GameObject.Find("obj_Music").GetComponents<AudioSource>()[0].isPlaying);
		Engine.LoadScene("menu");
		Engine.Frame();
		// The chosen section survives a reload of the menu.
		Assert.Equal(-sectionWidth, GameObject.Find("SwipeControler").transform.position.x, 3);
		Engine.RunSeconds(16);
		// After 16 more seconds, the controller is expected to have left that section, compared to
		// one decimal place.
		Assert.NotEqual(-sectionWidth, GameObject.Find("SwipeControler").transform.position.x, 1);
	}

	[Fact]
	public void LevelSelectButtonsShowTheSavedStatesAndAnUnlockedLevelLoads()
	{
		Game.Start();
		// States are written straight to the save system: 2 for completed and 1 for unlocked. Then
		// levelSelect is loaded with one second to settle, instead of playing the levels.
		scr_SaveLoadLevelsInterface save = new scr_SaveLoadLevels().getPlatformSaveSystem();
		save.addNewState("sc_W1Lvl01", 2);
		save.addNewState("sc_W1Lvl02", 1);
		save.addCompletedShowed("sc_W1Lvl01");
		save.addUnlockedShowed("sc_W1Lvl02");
		save.Save();
		Engine.LoadScene("levelSelect");
		Engine.RunSeconds(1);
		Player player = new Player(false);

		scr_LevelSelector completed = GameObject.Find("obj_W1Lvl01").GetComponent<scr_LevelSelector>();
		scr_LevelSelector unlocked = GameObject.Find("obj_W1Lvl02").GetComponent<scr_LevelSelector>();
		Assert.True(completed.check.GetComponent<SpriteRenderer>().enabled && !completed.locked.activeSelf);
		Assert.True(unlocked.GetComponent<SpriteRenderer>().enabled && !unlocked.check.GetComponent<SpriteRenderer>().enabled && unlocked.locked.activeSelf);
		Assert.False(GameObject.Find("obj_W1Lvl03").GetComponent<SpriteRenderer>().enabled);
		// sc_W2Lvl01 was never saved here, yet the scene is expected to have given it state 1.
		Assert.Equal(1, Game.State("sc_W2Lvl01"));
		// The button sounds are expected to be scheduled with these delays for the completed and
		// unlocked buttons.
		Assert.True(Game.Logged("Sound: obj_W1Lvl01#3 plays in 1.8 s") && Game.Logged("Sound: obj_W1Lvl02#4 plays in 1.4 s"));
		// Showing the completion mark uses up its completed-showed entry, so the lookup now
		// returns -1.
		Assert.Equal(-1, new scr_SaveLoadLevels().getPlatformSaveSystem().indexOfCompletedShowed("sc_W1Lvl01"));
		// The collider of a level in the second section is off while that section is not shown.
		// The touch swipe test checks that it turns on.
		Assert.False(GameObject.Find("obj_W2Lvl01").GetComponent<BoxCollider2D>().enabled);

		// sc_W1Lvl03 has no saved state and its sprite is hidden, so a click on it must not leave
		// the scene.
		player.Click("obj_W1Lvl03");
		Assert.Equal("levelSelect", Application.loadedLevelName);
		player.Click("obj_W1Lvl02");
		Engine.RunSeconds(1);
		Assert.Equal("sc_W1Lvl02", Application.loadedLevelName);
	}

	[Fact]
	public void AnOperatorDroppedOnADotAppliesItsOperation()
	{
		Player player = Game.Start("sc_W1Lvl02");

		player.Drag("obj_Operator1", dotA);

		// The left dot starts at -8 (the pause test shows it unchanged), so dividing by 4 gives
		// -2. The right dot keeps its 2.
		Assert.Equal("-2", Game.Text("obj_Dot1Text"));
		Assert.Equal("2", Game.Text("obj_Dot2Text"));
		Assert.True(GameObject.Find("obj_Operator1").GetComponent<scr_Operator>().isConnected());
	}

	[Fact]
	public void CompletingALevelShowsTheTableAndSavesProgress()
	{
		Player player = Game.Start("sc_W1Lvl02");

		Game.SolveLevelTwo(player);

		// Solved: the left dot goes -8 ÷ 4 = -2, then + 2 = 0. The right dot goes 2 × (-1) = -2,
		// then + 2 = 0.
		Assert.Equal("0", Game.Text("obj_Dot1Text"));
		Assert.Equal((int)scr_ColorSetter.colorNumber.BLUEBACKGROUND, GameObject.Find("obj_LevelCompletedTable(Clone)").GetComponent<scr_ColorSetter>().getColor());
		Assert.True(Game.Logged("Sound: obj_LevelControler plays"));
		Assert.Equal(1, alpha("obj_LevelNumber"), 2);
		// The level is expected to raise its own state to 2 and unlock the next level with 1. The
		// Pause button stops taking clicks.
		Assert.False(GameObject.Find("obj_Pause").GetComponent<scr_PauseButton>().isClickable);
		Assert.Equal(2, Game.State("sc_W1Lvl02"));
		Assert.Equal(1, Game.State("sc_W1Lvl03"));
		float time = Camera.main.GetComponent<scr_ScalableTime>().getTotalTimeFromLevelStart();
		// Once the level is complete, dragging an operator off must change neither the dot nor the
		// play time, which has stopped.
		player.Drag("obj_Operator1", new Vector2(-5, -10));
		Assert.Equal("0", Game.Text("obj_Dot1Text"));
		Assert.Equal(time, Camera.main.GetComponent<scr_ScalableTime>().getTotalTimeFromLevelStart());
	}

	[Fact]
	public void PauseStopsMovesAndAClickOutsideTheTableUndoesIt()
	{
		Player player = Game.Start("sc_W1Lvl02");

		player.Click("obj_Pause");
		Assert.NotNull(GameObject.Find("obj_PauseTable(Clone)"));
		// Opening pause is expected to set the mixer low-pass to 10000, and closing it to set it
		// back to 22000.
		Assert.True(Game.Logged("Mixer: mix_Game.lowPass = 10000"));
		float time = Camera.main.GetComponent<scr_ScalableTime>().getTotalTimeFromLevelStart();
		Engine.RunSeconds(1);
		// The play time stays the same over a paused second.
		Assert.Equal(time, Camera.main.GetComponent<scr_ScalableTime>().getTotalTimeFromLevelStart());
		player.Drag("obj_Operator1", dotA);
		// A drop made while paused is ignored, so the dot keeps its starting -8.
		Assert.Equal("-8", Game.Text("obj_Dot1Text"));

		// A click at (0, -15) falls outside the pause table. A click at (0, 5) on the table keeps
		// it open, as InputRuleTests checks.
		player.Click(new Vector2(0, -15));
		Assert.Null(GameObject.Find("obj_PauseTable(Clone)"));
		Assert.True(Game.Logged("Mixer: mix_Game.lowPass = 22000"));
		player.Drag("obj_Operator1", dotA);
		Assert.Equal("-2", Game.Text("obj_Dot1Text"));
	}

	[Fact]
	public void NextLevelLeavesTheCompletedLevelForTheNextOne()
	{
		Player player = Game.Start("sc_W1Lvl02");
		Game.SolveLevelTwo(player);

		player.Click("obj_NextLevel");
		Engine.RunSeconds(1);

		Assert.Equal("sc_W1Lvl03", Application.loadedLevelName);
		Assert.True(Game.Logged("Analytics: Level Complete: sc_W1Lvl02 {Time="));
		// The Level Complete event is expected to carry the time and to end with the action that
		// left the level.
		Assert.Contains("Next action=Next level}", Engine.Log.First(l => l.StartsWith("Analytics: Level Complete")));
	}

	[Fact]
	public void BackKeyGoesFromLevelToLevelSelectToMenuToQuit()
	{
		Player player = Game.Start("sc_W1Lvl02");

		player.Back();
		Engine.RunSeconds(1);
		Assert.Equal("levelSelect", Application.loadedLevelName);
		player.Back();
		Engine.RunSeconds(1);
		Assert.Equal("menu", Application.loadedLevelName);
		player.Back();
		// Quit is only flagged through Engine.QuitRequested, so no scene load or waiting is needed
		// after the last Back.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SettingsToggleTheirPreferenceSpriteAndEffect()
	{
		// A touch player is created, and track 1 is expected to be playing in the menu.
		Player player = Game.Start("menu", true);
		Assert.True(GameObject.Find("obj_Music").GetComponents<AudioSource>()[1].isPlaying);

		player.Click("obj_MusicSetting");
		Assert.Equal(0, PlayerPrefs.GetInt("musicSetting"));
		Assert.Equal("spr_obj_MusicSettingOff", GameObject.Find("obj_MusicSetting").GetComponent<SpriteRenderer>().sprite.name);
		// With the music setting at 0, scr_Music.playMusic stops every track and starts none.
		Assert.DoesNotContain(GameObject.Find("obj_Music").GetComponents<AudioSource>(), a => a.isPlaying);

		player.Click("obj_VibrateSetting");
		Assert.Equal(0, PlayerPrefs.GetInt("vibrateSetting"));
		// The log is cleared so that only the sound-setting click is checked for a vibrator call,
		// which must not happen now that vibration is off.
		Engine.Log.Clear();
		player.Click("obj_SoundSetting");
		Assert.Equal(0, PlayerPrefs.GetInt("soundSetting"));
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Android: vibrator"));

		Game.Start();
		// Vibration looks the vibrator up once per loaded type. Loading its assembly again in a
		// fresh load context gives a new copy whose lookup runs now, in a run started without
		// touch. Its VibrateIfOn is then expected to log the plain "Vibrate" line.
		Assembly newRun = new AssemblyLoadContext("a new run off Android").LoadFromAssemblyPath(typeof(Vibration).Assembly.Location);
		newRun.GetType("Vibration").GetMethod("VibrateIfOn").Invoke(null, new object[] { 30L });
		Assert.True(Game.Logged("Vibrate"));
	}

	[Fact]
	public void LinkButtonsOpenTheirPageWithAnalytics()
	{
		Player player = Game.Start();

		player.Click("obj_Twitter");

		// Only the analytics event and the opened-URL line are checked; no scene change is
		// expected.
		Assert.True(Game.Logged("Analytics: Twitter click"));
		Assert.True(Game.Logged("URL opened: https://twitter.com/zeroes_dev"));
	}

	[Fact]
	public void RatingYesThenYesOpensTheStoreThanksAndReportsOnLeaving()
	{
		Player player = Game.Start("sc_W1Lvl02");
		Game.SolveLevelTwo(player);

		// The first Yes swaps the question for the rate question, as scr_Rating.yesClicked does.
		player.Click("obj_Yes");
		Assert.NotNull(GameObject.Find("obj_RateQuestion"));
		player.Click("obj_Yes");
		Assert.True(Game.Logged("URL opened: https://play.google.com/store/apps/details?id=com.Pelvevan.Zeroes"));
		Assert.NotNull(GameObject.Find("obj_ThankYou"));
		// showThankYou deactivates both buttons, so Find no longer returns the Yes button.
		Assert.Null(GameObject.Find("obj_Yes"));

		player.Click("obj_Replay");
		// The rating analytics are expected to be sent when the table is left through Replay, not
		// when Yes is clicked.
		Assert.True(Game.Logged("Analytics: Rating table {Action=Enjoyed, rated, Number of starts="));
	}

	[Fact]
	public void TutorialUnlocksTheFirstLevelsAndGuidesUntilTheLevelIsCompleted()
	{
		Player player = Game.Start("sc_W1Lvl01");
		// Loading the first level with the tutorial is expected to unlock the first three levels.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Game.State("sc_W1Lvl01"), Game.State("sc_W1Lvl02"), Game.State("sc_W1Lvl03") });
		Assert.NotNull(GameObject.Find("obj_TutorialFirstDot"));
		Assert.Null(GameObject.Find("obj_TutorialOk"));
		// The OK prompt is expected to appear within 5.5 seconds, with the hand shown at alpha
		// above 0.5.
		Engine.RunSeconds(5.5f);
		Assert.NotNull(GameObject.Find("obj_TutorialOk"));
		Assert.True(GameObject.Find("obj_Hand").GetComponent<SpriteRenderer>().color.a > 0.5f);

		player.Drag("obj_Operator2", new Vector2(5, 0));
		// The first correct drop is expected to fade the hand out and update the right bubble to 0
		// with a green smile.
		Assert.Equal(0, GameObject.Find("obj_Hand").GetComponent<SpriteRenderer>().color.a, 2);
		Assert.Equal("0", Game.Text("obj_BubbleRightNumber"));
		Assert.Equal("spr_GreenSmile", GameObject.Find("obj_BubbleRightSmile").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("1", Game.Text("obj_BubbleCenterNumber"));
		player.Drag("obj_Operator1", new Vector2(-5, 0));
		Engine.RunSeconds(1);

		Assert.Null(GameObject.Find("obj_Hand"));
		Assert.Null(GameObject.Find("obj_TutorialControler"));
		Assert.True(GameObject.Find("obj_TutorialTable").GetComponent<Renderer>().material.color.a < 0.5f);
		// Completing the level gives it state 2 and leaves levels 2 to 4 at 1 and level 5 at 0.
		Assert.Equal(new[] { 2, 1, 1, 1, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(n => Game.State("sc_W1Lvl0" + n)));
	}

	[Fact]
	public void SceneChangeFadesTheForegroundInThenOutAndGivesTouchBack()
	{
		Player player = Game.Start();

		player.Click("obj_Play");
		// Touch input is off and the foreground is fully opaque right after the click, while the
		// fade covers the load.
		Assert.False(StaticVariables.touchInputEnabled);
		Assert.Equal(1, GameObject.Find("obj_Foreground").GetComponent<SpriteRenderer>().color.a, 2);
		Assert.Equal(new Color32(234, 102, 89, 255), GameObject.Find("obj_LoadShadow").GetComponent<Renderer>().material.color);
		Assert.Equal(Color.white, GameObject.Find("obj_Load").GetComponent<TextMesh>().font.material.color);

		Engine.RunSeconds(2);
		Assert.Equal("sc_W1Lvl01", Application.loadedLevelName);
		// Two seconds later the new scene is loaded, the foreground is clear and touch input is
		// back on.
		Assert.Equal(0, GameObject.Find("obj_Foreground").GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(StaticVariables.touchInputEnabled);
	}

	[Fact]
	public void CameraAndBackgroundFitTheScreenAndFollowAResize()
	{
		Game.Start();
		Camera camera = Camera.main;
		// At the default width of 800, the right screen edge is at world x 23.7082. The background
		// scale is the visible width over 10: 2 × 23.7082 / 10 ≈ 4.742.
		Assert.Equal(23.7082f, camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, 3);
		Transform background = GameObject.Find("obj_Background").transform;
		Assert.Equal(2 * 23.7082f / 10, background.localScale.x, 3);

		Screen.width = 1000;
		try
		{
			// Two frames are run after the width change so that the new width reaches the
			// background scale.
			Engine.Frame();
			Engine.Frame();
			Assert.Equal(2 * camera.ScreenToWorldPoint(new Vector3(1000, 0, 0)).x / 10, background.localScale.x, 3);
		}
		finally
		{
			// Screen.width is shared by every test, so it is set back to 800 even when an
			// assertion fails.
			Screen.width = 800;
		}
	}

	[Fact]
	public void LevelNumberShowsOnPauseAndHidesAgain()
	{
		Player player = Game.Start("sc_W1Lvl02");
		// Together with the two seconds of Game.Start, the level number has six seconds to fade
		// out.
		Engine.RunSeconds(4);
		Assert.Equal("Level 1-2", Game.Text("obj_LevelNumber"));
		Assert.Equal(0, alpha("obj_LevelNumber"), 2);

		player.Click("obj_Pause");
		// Pause shows the level number at full alpha. After Resume, four seconds hide it again.
		Assert.Equal(1, alpha("obj_LevelNumber"), 2);
		player.Click("obj_Resume");
		Engine.RunSeconds(4);
		Assert.Equal(0, alpha("obj_LevelNumber"), 2);
	}

	[Fact]
	public void AnalyticsReportAReplayOfAFinishedLevelWithItsTime()
	{
		Player player = Game.Start("sc_W1Lvl02");
		Game.SolveLevelTwo(player);
		player.Click("obj_Replay");
		Engine.RunSeconds(2);
		// The log is cleared so that the events read below come only from the second play.
		Engine.Log.Clear();

		Game.SolveLevelTwo(player);
		player.Click("obj_Replay");

		string complete = Engine.Log.First(l => l.StartsWith("Analytics: Level Complete: sc_W1Lvl02"));
		Assert.Contains("Finished already=True, Next action=Restarted", complete);
		// The Time value is parsed with the invariant culture and must fall between 3 and 5
		// seconds, since the play time restarts on each load.
		Assert.InRange(float.Parse(complete.Split("Time=")[1].Split(',')[0], System.Globalization.CultureInfo.InvariantCulture), 3, 5);
		// Game.Start began in a level, not the menu, so the number of starts is expected to be 0.
		Assert.True(Game.Logged("Analytics: Rating table {Action=Ignored, Number of starts=0, Days from install="));
		Assert.EndsWith("Number of finished levels=1}", Engine.Log.First(l => l.StartsWith("Analytics: Rating table")));
	}

	[Fact]
	public void TheCompletedTableTitleIsAPraiseOnTheTextAndItsShadow()
	{
		Game.SolveLevelTwo(Game.Start("sc_W1Lvl02"));

		// The praise is expected to be one of the listed words, and its shadow must show the same
		// text.
		Assert.Contains(Game.Text("obj_Praise"), new[] { "Smart!", "Amazing!", "Clever!", "Brilliant!", "Excellent!", "Well done!" });
		Assert.Equal(Game.Text("obj_Praise"), Game.Text("obj_PraiseShadow"));
	}

	[Fact]
	public void TheVibrationSettingShowsOnlyOnAndroidAndTheWebLinkOnlyElsewhere()
	{
		Game.Start();
		// Without touch, the vibration setting is hidden and the more-games link is shown.
		// Starting with touch reverses both.
		Assert.Null(GameObject.Find("obj_VibrateSetting"));
		Assert.NotNull(GameObject.Find("obj_MoreGames"));

		Game.Start("menu", true);
		Assert.NotNull(GameObject.Find("obj_VibrateSetting"));
		Assert.Null(GameObject.Find("obj_MoreGames"));
	}
}
