/*
 * Checks the rules that play depends on, in three test classes, each of which begins with
 * Game.Start. The puzzle tests either set an operator's operation and value directly and call
 * scr_Dot's attach and detach, or drag operators in sc_W1Lvl02 and sc_W1Lvl03. The progress and
 * input tests play through levels and menus with a Player, or feed touches to Input frame by
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Operations = scr_Operator.Operations;

/** The rules of the puzzle that playing rests on: operations, refused drops, stacking and layers. */
public class PuzzleRuleTests
{
	/// <summary>
	/// Finds an operator tile by object name.
	/// </summary>
	static scr_Operator op(string name) { return GameObject.Find(name).GetComponent<scr_Operator>(); }

	/// <summary>
	/// Each row gives a start value, an operation, an operand and the expected text. A result
	/// beyond ±10⁹ shows as a bound, for example 10¹⁰ shows as "&gt;10⁹". For the row with root 2
	/// of -4, the value stays at -4.
	/// </summary>
	[Theory]
	[InlineData(2, Operations.Add, 3, "5")]
	[InlineData(2, Operations.Subtract, 5, "-3")]
	[InlineData(2, Operations.Multiply, -4, "-8")]
	[InlineData(6, Operations.Divide, 3, "2")]
	[InlineData(2, Operations.Power, 3, "8")]
	[InlineData(27, Operations.Root, 3, "3")]
	[InlineData(-8, Operations.Root, 3, "-2")]
	[InlineData(-4, Operations.Root, 2, "-4")]
	[InlineData(7, Operations.Modulo, 4, "3")]
	[InlineData(10, Operations.Power, 10, ">10⁹")]
	[InlineData(-10, Operations.Power, 11, "<(-10⁹)")]
	public void EachOperationChangesTheDotAndDetachingRestoresIt(double start, Operations operation, int operand, string shown)
	{
		// The scene's own operator and dot values are overwritten, so only the operation and
		// operand rows matter.
		Game.Start("sc_W1Lvl03");
		scr_Dot dot = GameObject.Find("obj_Dot1").GetComponent<scr_Dot>();
		scr_Operator tile = op("obj_Operator1");
		tile.operation = operation;
		tile.value = operand;
		dot.value = start;

		// The operator is attached directly, without a drag, so drop placement plays no part.
		dot.attachOperator(tile.gameObject);
		Assert.Equal(shown, Game.Text("obj_Dot1Text"));
		dot.deattachOperator();
		// The text after detaching is compared with start.ToString(), so a start of 2.0 is
		// expected to read "2".
		Assert.Equal(start.ToString(), Game.Text("obj_Dot1Text"));
	}

	[Fact]
	public void DropsThatAreNotWholeOrNotOverEveryDotAreRefused()
	{
		Player player = Game.Start("sc_W1Lvl02");
		// Operator1 divides by 4, and 2 ÷ 4 is not whole. The drop is refused, the dot keeps 2,
		// and the tile stays on the Operators sorting layer.
		player.Drag("obj_Operator1", new Vector2(5, 0));
		Assert.Equal("2", Game.Text("obj_Dot2Text"));
		Assert.False(op("obj_Operator1").isConnected());
		Assert.Equal("Operators", GameObject.Find("obj_Operator1").GetComponent<Renderer>().sortingLayerName);

		// The +2 tile dropped at (10, 0) does not cover both dots, and the ×(-1) tile at (0, -5)
		// covers no dot. Both are refused, so the dots keep -8 and 2.
		player.Drag("obj_Operator3", new Vector2(10, 0));
		player.Drag("obj_Operator2", new Vector2(0, -5));
		Assert.Equal(new[] { "-8", "2" }, new[] { Game.Text("obj_Dot1Text"), Game.Text("obj_Dot2Text") });
		Assert.False(op("obj_Operator3").isConnected() || op("obj_Operator2").isConnected());

		player = Game.Start("sc_W1Lvl03");
		player.Drag("obj_Operator2", new Vector2(-5, 0));
		// In sc_W1Lvl03 this tile is expected to leave the left dot at 2 and to set the right dot
		// to 4.
		Assert.Equal("2", Game.Text("obj_Dot1Text"));
		player.Drag("obj_Operator2", new Vector2(5, 0));
		Assert.Equal("4", Game.Text("obj_Dot2Text"));
		// After the left dot is set to -4, the same drop onto it must be refused.
		GameObject.Find("obj_Dot1").GetComponent<scr_Dot>().value = -4;
		player.Drag("obj_Operator2", new Vector2(-5, 0));
		Assert.False(op("obj_Operator2").isConnected());
	}

	[Fact]
	public void OnlyTheTopOperatorComesOffAndACoveredOneSpringsBack()
	{
		Player player = Game.Start("sc_W1Lvl02");
		// With +2 on both dots, the values are -6 and 4. Then ×(-1) on the right dot gives -6 and
		// -4.
		player.Drag("obj_Operator3", new Vector2(0, 0));
		player.Drag("obj_Operator2", new Vector2(5, 0));
		Assert.Equal(new[] { "-6", "-4" }, new[] { Game.Text("obj_Dot1Text"), Game.Text("obj_Dot2Text") });

		// At (-5, 0) only Operator3 can be grabbed, but Operator2 still covers it. It springs back
		// to (0, 0) with its z kept, and no value changes.
		player.Drag(new Vector2(-5, 0), new Vector2(-5, -10));
		Assert.Equal(new Vector3(0, 0, GameObject.Find("obj_Operator3").transform.position.z), GameObject.Find("obj_Operator3").transform.position);
		Assert.Equal(new[] { "-6", "-4" }, new[] { Game.Text("obj_Dot1Text"), Game.Text("obj_Dot2Text") });

		player.Drag("obj_Operator2", new Vector2(5, -10));
		// Taking off the top Operator2 returns the right dot to 4. Operator3 can then come off,
		// which restores -8 and 2.
		Assert.Equal("4", Game.Text("obj_Dot2Text"));
		player.Drag("obj_Operator3", new Vector2(0, -10));
		Assert.Equal(new[] { "-8", "2" }, new[] { Game.Text("obj_Dot1Text"), Game.Text("obj_Dot2Text") });
	}

	[Fact]
	public void AnOperatorPlacedAgainOnTheSameDotsHasTheSameShade()
	{
		Player player = Game.Start("sc_W1Lvl02");
		player.Drag("obj_Operator3", new Vector2(0, 0));
		player.Drag("obj_Operator2", new Vector2(5, 0));
		// The shade is read after placing the tile on the right dot, then compared after taking it
		// off and placing it again.
		Color shade = GameObject.Find("obj_Operator2").GetComponent<Renderer>().material.color;

		player.Drag("obj_Operator2", new Vector2(5, -10));
		player.Drag("obj_Operator2", new Vector2(5, 0));

		Assert.Equal(shade, GameObject.Find("obj_Operator2").GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void LayersKeepTheLastPlacedOperatorOnTopAndCloseGaps()
	{
		Player player = Game.Start("sc_W1Lvl02");
		// Physics2D.OverlapPoint picks the collider with the lowest z, so a more negative z is
		// nearer the player.
		Assert.Equal(new[] { -1f, -3f, -5f }, new[] { "obj_Operator1", "obj_Operator2", "obj_Operator3" }.Select(n => GameObject.Find(n).transform.position.z));

		player.Drag("obj_Operator1", new Vector2(-5, 0));
		player.Drag("obj_Operator3", new Vector2(0, 0));

		// After Operator1 and then Operator3 are placed, the expected z values are -1, -1 and -3.
		Assert.Equal(new[] { -1f, -1f, -3f }, new[] { "obj_Operator1", "obj_Operator2", "obj_Operator3" }.Select(n => GameObject.Find(n).transform.position.z));
	}

	[Fact]
	public void TouchDragsOperatorsToo()
	{
		Player player = Game.Start("sc_W1Lvl02", true);

		// The tile is dropped on the left dot (giving -2), then moved off to (-15, 10), which
		// restores -8. Then ×(-1) on the right dot gives 2 × (-1) = -2.
		player.Drag("obj_Operator1", new Vector2(-5, 0));
		player.Drag("obj_Operator1", new Vector2(-15, 10));
		player.Drag("obj_Operator2", new Vector2(5, 0));

		Assert.Equal(new[] { "-8", "-2" }, new[] { Game.Text("obj_Dot1Text"), Game.Text("obj_Dot2Text") });
	}
}

/** Progress and the ways out of a level. */
public class ProgressRuleTests
{
	[Fact]
	public void NextLevelGoesToTheNextWorldAfterTwentyAndToLevelSelectAfterWorldFive()
	{
		Player player = Game.Start();
		// Both level names reuse the sc_W1Lvl02 layout so that SolveLevelTwo works in them.
		Engine.RegisterScene("sc_W1Lvl20", Scenes.W1Lvl02);
		Engine.RegisterScene("sc_W5Lvl20", Scenes.W1Lvl02);
		foreach (string level in new[] { "sc_W1Lvl20", "sc_W5Lvl20" })
		{
			Engine.LoadScene(level);
			Engine.RunSeconds(2);
			Game.SolveLevelTwo(player);
			player.Click("obj_NextLevel");
			Engine.RunSeconds(1);
		}
		// Next from the last level of world 1 asks for sc_W2Lvl01, which is not registered, so the
		// load failure is logged. From world 5, Next goes to levelSelect.
		Assert.True(Game.Logged("Scene 'sc_W2Lvl01' couldn't be loaded"));
		Assert.Equal("levelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayOfAnUnfinishedLevelCountsARestartWithoutAnalytics()
	{
		Player player = Game.Start("sc_W1Lvl02");
		player.Click("obj_Pause");

		player.Click("obj_Replay");
		Engine.RunSeconds(1);

		// Replaying an unfinished level from pause adds one restart and sends no analytics event.
		Assert.Equal(1, LevelRestartsCounter.getRestarts());
		Assert.False(Game.Logged("Analytics"));
		Assert.True(Game.Logged("Scene loaded: sc_W1Lvl02"));
	}

	[Fact]
	public void LevelSelectFromPauseAndBackToMenuLeaveInTheirColours()
	{
		Player player = Game.Start("sc_W1Lvl02");
		player.Click("obj_Pause");

		player.Click("obj_LevelSelect");
		Engine.RunSeconds(2);
		Assert.Equal("levelSelect", Application.loadedLevelName);
		Assert.True(Game.Logged("Analytics: Level Complete: sc_W1Lvl02"));
		// Leaving through level select reports the level as quit and not completed.
		Assert.EndsWith("Next action=Quit, not completed}", Engine.Log.Find(l => l.StartsWith("Analytics: Level Complete")));

		player.Click("obj_BackToMenu");
		Engine.RunSeconds(1);
		Assert.Equal("menu", Application.loadedLevelName);
		// Going back to the menu saves the blue colour as the foreground colour for the fade.
		Assert.Equal((int)scr_ColorSetter.colorNumber.BLUEBACKGROUND, PlayerPrefs.GetInt("ForegroundColor"));
	}

	[Fact]
	public void PlayGoesToLevelSelectOnceTheFirstLevelIsOpen()
	{
		// Opening the tutorial level unlocks levels, so Play in the menu then leads to
		// levelSelect.
		Game.Start("sc_W1Lvl01");
		Engine.LoadScene("menu");
		Engine.RunSeconds(2);
		// A new Player is created after the menu has loaded and settled.
		Player player = new Player(false);

		player.Click("obj_Play");
		Engine.RunSeconds(1);

		Assert.Equal("levelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void RatingNoThenYesAsksForFeedbackAndYesThenNoClosesTheTable()
	{
		Player player = Game.Start("sc_W1Lvl02");
		Game.SolveLevelTwo(player);
		player.Click("obj_No");
		Assert.NotNull(GameObject.Find("obj_FeedbackQuestion"));
		player.Click("obj_Yes");
		Assert.True(Game.Logged("URL opened: mailto:"));
		Assert.NotNull(GameObject.Find("obj_ThankYou"));
		// No, then Yes, opens a mail link, shows the thank-you text and leaves the rating table in
		// state 5.
		Assert.Equal(5, GameObject.Find("obj_RatingTable(Clone)").GetComponent<scr_Rating>().getState());

		player.Click("obj_Replay");
		Engine.RunSeconds(2);
		Game.SolveLevelTwo(player);
		player.Click("obj_Yes");
		// Yes, then No, sends the no-rating analytics event and shrinks the table to scale 0.
		player.Click("obj_No");
		Assert.True(Game.Logged("Analytics: Rating table {Action=Enjoyed, no rating"));
		Assert.Equal(0, GameObject.Find("obj_RatingTable(Clone)").transform.localScale.x);
	}
}

/** Clicks and swipes as scr_DetectClick and scr_Swipe tell them apart. */
public class InputRuleTests
{
	[Fact]
	public void APressThatSlidesOffTheButtonIsNoClick()
	{
		Player player = Game.Start();

		// Neither press ends where it began, so no click happens: after two seconds the menu is
		// still loaded and no analytics were sent.
		player.Drag(new Vector2(0, -1), new Vector2(3, -1));
		player.Drag(new Vector2(0, 5), new Vector2(0, -1));
		Engine.RunSeconds(2);

		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(Game.Logged("Analytics"));
	}

	[Fact]
	public void ASecondFingerMovingElsewhereKeepsTheFirstOnesClick()
	{
		Game.Start("menu", true);
		Vector2 button = Camera.main.WorldToScreenPoint(GameObject.Find("obj_SoundSetting").transform.position);
		Vector2 elsewhere = Camera.main.WorldToScreenPoint(new Vector3(10, -10, 0));

		// Input.EndFrame clears the touches after every frame, so each frame's touches are added
		// just before Engine.Frame. Finger 0 begins and ends on the button while finger 1 moves
		// elsewhere, and the click still toggles the sound setting to 0.
		Input.AddTouch(0, TouchPhase.Began, button, new Vector2(0, 0));
		Input.AddTouch(1, TouchPhase.Began, elsewhere, new Vector2(0, 0));
		Engine.Frame();
		Input.AddTouch(1, TouchPhase.Moved, elsewhere + new Vector2(5, 0), new Vector2(5, 0));
		Engine.Frame();
		Input.AddTouch(0, TouchPhase.Ended, button, new Vector2(0, 0));
		Engine.Frame();

		Assert.Equal(0, PlayerPrefs.GetInt("soundSetting", 1));
	}

	[Fact]
	public void AClickOnThePauseTableItselfKeepsItOpen()
	{
		Player player = Game.Start("sc_W1Lvl02");
		player.Click("obj_Pause");

		player.Click(new Vector2(0, 5));

		Assert.NotNull(GameObject.Find("obj_PauseTable(Clone)"));
	}

	[Fact]
	public void AShortMouseSwipeSnapsBack()
	{
		Player player = Game.Start();

		// A 3-unit drag is too short, so the controller snaps back to x 0 and the selected colour
		// stays Red.
		player.Drag(new Vector2(0, 5), new Vector2(-3, 5));

		Assert.Equal(0, GameObject.Find("SwipeControler").transform.position.x, 3);
		Assert.Equal("Red", GameObject.Find("SwipeControler").GetComponent<scr_Swipe>().getSelectedColor());
	}

	[Fact]
	public void ATouchSwipeSnapsOnlyPastTheSectionEdge()
	{
		Player player = Game.Start("levelSelect", true);
		float sectionWidth = 2 * Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

		// With touch in levelSelect, a 10-unit swipe (enough with the mouse in the menu) snaps
		// back. A 13-unit swipe moves on one section.
		player.Drag(new Vector2(0, 5), new Vector2(-10, 5));
		Assert.Equal(0, GameObject.Find("SwipeControler").transform.position.x, 3);
		player.Drag(new Vector2(0, 5), new Vector2(-13, 5));
		Assert.Equal(-sectionWidth, GameObject.Find("SwipeControler").transform.position.x, 3);
		Assert.Equal("Red", GameObject.Find("SwipeControler").GetComponent<scr_Swipe>().getSelectedColor());
		// Once the second section is shown, its level collider is enabled.
		Assert.True(GameObject.Find("obj_W2Lvl01").GetComponent<BoxCollider2D>().enabled);
	}
}
