/*
 * Builds every scene and prefab in code by creating GameObjects, adding components and filling
 * their public fields, so the game scripts find the names, tags, layers and references they look
 * up. Register hands each builder to Engine by name, and Engine runs the builder when that scene
 * loads. Each scene starts with Common (camera, music, background, fade foreground, loading text,
 * history); menu and level select add a swipe controller, and levels add a level controller, dots
 * and operators built from numeric specs. The pause, completed and rating tables are taken out of
 * the scene with Engine.MakeAsset and reach the scripts only through fields. The small helpers
 * compose: Button builds on Image and Juicy, and Image and Text build on Make.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using Operations = scr_Operator.Operations;
using ColorNumber = scr_ColorSetter.colorNumber;

/**
 * The game's scenes and prefabs, built in code as the Unity editor would have saved them:
 * just the objects, names, tags and field values the scripts look up. Art is blank placeholders.
 */
public static class Scenes
{
	/// <summary>
	/// Every operator is put on this layer; Level gives scr_OperatorMultitouch the mask 1 &lt;&lt;
	/// 8 = 256, which selects exactly this layer.
	/// </summary>
	const int OperatorLayer = 8;
	/// <summary>
	/// One font and one mixer, created once per run and shared by every text object and every pause
	/// table built here.
	/// </summary>
	static readonly Font font = new Font("fnt_Default");
	static readonly AudioMixer mixer = new AudioMixer("mix_Game");

	public static void Register()
	{
		// The font is registered under a Resources path so scripts can load it by that path;
		// scenes are keyed by the names passed when loading, which Engine matches ignoring case.
		Resources.Register("Fonts/fnt_Fabada", new Font("fnt_Fabada"));
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("levelSelect", LevelSelect);
		Engine.RegisterScene("sc_W1Lvl01", W1Lvl01);
		Engine.RegisterScene("sc_W1Lvl02", W1Lvl02);
		Engine.RegisterScene("sc_W1Lvl03", W1Lvl03);
	}

	public static void W1Lvl01()
	{
		// Dots at x -10, 0 and 10 with values 1, 2 and 1; two subtract-1 operators, two pins wide,
		// start below them at y -11.
		Level(new[] { -10f, 0, 1, 0, 0, 2, 10, 0, 1 }, Operator(Operations.Subtract, 1, -12, -11, 2), Operator(Operations.Subtract, 1, 12, -11, 2));
		// Has to run after Level, because Tutorial finds the operators by tag and the dot texts by
		// the names Level gave them.
		Tutorial();
	}

	public static void W1Lvl02()
	{
		// Six numbers give two dots: (-5, 0) with value -8 and (5, 0) with value 2.
		Level(new[] { -5f, 0, -8, 5, 0, 2 },
			Operator(Operations.Divide, 4, -16, -11, 1), Operator(Operations.Multiply, -1, -6, -11, 1), Operator(Operations.Add, 2, 10, -11, 2));
	}

	public static void W1Lvl03()
	{
		Level(new[] { -5f, 0, 2, 5, 0, 16 },
			Operator(Operations.Power, 2, -16, -11, 1), Operator(Operations.Root, 2, -6, -11, 1), Operator(Operations.Modulo, 4, 10, -11, 2));
	}

	/** One object, placed locally to its parent. */
	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		if (parent != null)
			o.transform.parent = parent.transform;
		// Set after parenting, so x, y and z are relative to the parent when there is one.
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Adds a T, lets the caller fill its fields and returns it; since Engine calls Awake and Start
	/// only from Frame, these fields are in place before the component's scripts first run.
	/// </summary>
	static T With<T>(GameObject o, Action<T> set = null) where T : Component
	{
		T component = o.AddComponent<T>();
		if (set != null)
			set(component);
		return component;
	}

	/// <summary>
	/// The sprite is named "spr_" plus the object name and tinted white with the given alpha. A
	/// BoxCollider2D of the same size is added only on request; dots need it for scr_Pin's
	/// OverlapPoint test.
	/// </summary>
	static GameObject Image(string name, float x, float y, float z, float width, float height, GameObject parent = null, string tag = "Untagged", bool collider = false, float alpha = 1)
	{
		GameObject o = Make(name, x, y, z, parent, tag);
		With<SpriteRenderer>(o, r => { r.sprite = new Sprite("spr_" + name, width, height); r.color = new Color(1, 1, 1, alpha); });
		if (collider)
			With<BoxCollider2D>(o, c => c.size = new Vector2(width, height));
		return o;
	}

	/// <summary>
	/// The MeshRenderer sits next to the TextMesh, and Player.Show reads its material colour and
	/// enabled flag for the text.
	/// </summary>
	static GameObject Text(string name, string text, float x, float y, float z, GameObject parent = null, string tag = "Untagged", float alpha = 1)
	{
		GameObject o = Make(name, x, y, z, parent, tag);
		o.AddComponent<MeshRenderer>();
		With<TextMesh>(o, t => { t.text = text; t.font = font; t.color = new Color(1, 1, 1, alpha); });
		return o;
	}

	/// <summary>
	/// Returns the same object so the builders can nest calls.
	/// </summary>
	static GameObject Juicy(GameObject o)
	{
		o.AddComponent<scr_Juiciness>();
		return o;
	}

	/** A button with its shadow (tagged Shadow) and its press and release sounds. */
	static T Button<T>(string name, float x, float y, float z, GameObject parent = null, float width = 6, float height = 4, string tag = "Untagged") where T : Button
	{
		// The shadow is a child at local (0.3, -0.3) and z 1, the same size as the button; for
		// obj_Play it is obj_PlayShadow. Press and release each get their own AudioSource on the
		// button.
		GameObject o = Juicy(Image(name, x, y, z, width, height, parent, tag, true));
		GameObject shadow = Juicy(Image(name + "Shadow", 0.3f, -0.3f, 1, width, height, o, "Shadow"));
		shadow.AddComponent<scr_ColorSetter>();
		return With<T>(o, b => { b.shadow = shadow; b.pressSound = o.AddComponent<AudioSource>(); b.releaseSound = o.AddComponent<AudioSource>(); });
	}

	/** A setting button (scr_MusicButton or scr_SettingsButton) with its on and off sprites. */
	static GameObject Setting<T>(string name, string settingName, float x) where T : Button
	{
		// Goes through dynamic because the setting fields belong to the concrete T, which the
		// Button constraint doesn't expose; a missing field fails when this runs, not when it
		// compiles.
		dynamic button = Button<T>(name, x, -10, 0, null, 4, 4);
		button.SettingName = settingName;
		// The on sprites are the ones Image just made; the off sprites are new ones with an Off
		// suffix, such as spr_obj_MusicSettingOff.
		button.settingOn = button.GetComponent<SpriteRenderer>().sprite;
		button.settingOnShadow = button.shadow.GetComponent<SpriteRenderer>().sprite;
		button.settingOff = new Sprite("spr_" + name + "Off", 4, 4);
		button.settingOffShadow = new Sprite("spr_" + name + "ShadowOff", 4, 4);
		return button.gameObject;
	}

	/** What every scene has: camera, music, background, the foreground of scene changes, the back key. */
	static GameObject Common(ColorNumber backgroundColor)
	{
		// Tagged MainCamera so Camera.main finds it; orthographicSize 15 makes the view run from y
		// -15 to 15, which is what Player.Show measures against.
		GameObject camera = Make("Main Camera", 0, 0, -10, null, "MainCamera");
		With<Camera>(camera, c => c.orthographicSize = 15);
		camera.AddComponent<scr_CameraResize>();
		camera.AddComponent<scr_ScalableTime>();
		GameObject music = Make("obj_Music", 0, 0, 0, null, "Music");
		music.AddComponent<scr_Music>();
		for (int i = 0; i < 5; i++)
			music.AddComponent<AudioSource>();
		// The background is returned so Swiper can hand the swiper to its scr_MenuColorChange.
		GameObject background = Image("obj_Background", 0, 0, 50, 10, 10, null, "Background");
		With<scr_ColorSetter>(background, c => c.color = backgroundColor);
		background.AddComponent<scr_BackgroundFullscreen>();
		// Starts fully transparent, so Player.Show doesn't list it until a script raises its
		// alpha.
		GameObject foreground = Juicy(Image("obj_Foreground", 0, 0, -90, 10, 10, alpha: 0));
		foreground.AddComponent<scr_ColorSetter>();
		foreground.AddComponent<scr_BackgroundFullscreen>();
		GameObject load = Juicy(Text("obj_Load", "", 0, 0, -92, null, "Load", 0));
		// The shadow of the loading text is offset by (0.3, -0.3) and sits one unit of z behind
		// the text at -92.
		GameObject loadShadow = Juicy(Text("obj_LoadShadow", "", 0.3f, -0.3f, -91, null, "Untagged", 0));
		loadShadow.AddComponent<scr_ColorSetter>();
		GameObject holder = Make("obj_ForegroundHolder", 0, 0);
		holder.AddComponent<scr_ColorSetter>();
		// The holder and the loading text point at each other: scr_Foreground gets the text and
		// its shadow, and scr_LoadLevel gets the holder back.
		With<scr_Foreground>(holder, f => { f.foreground = foreground; f.text = load; f.textShadow = loadShadow; f.hideOnLevelStart = true; });
		With<scr_LoadLevel>(load, l => { l.foreground = holder; l.shadow = loadShadow; });
		Make("obj_History", 0, 0).AddComponent<scr_HistoryOfScreens>();
		return background;
	}

	/** The swipe controller (named and tagged SwipeControler) with its five sections. */
	static GameObject Swiper(string saveName, GameObject background)
	{
		// The object is both named and tagged SwipeControler.
		GameObject swiper = Juicy(Make("SwipeControler", 0, 0, 0, null, "SwipeControler"));
		With<scr_Swipe>(swiper, s => { s.saveName = saveName; s.swipeClick = swiper.AddComponent<AudioSource>(); });
		for (int i = 0; i < 5; i++)
		{
			// Sections get positions 0 to 4 and names obj_Section1 to obj_Section5; as children of
			// the swiper they are what LevelSelect walks through.
			int position = i;
			With<scr_SwipeSectionPosition>(Make("obj_Section" + (i + 1), 0, 0, 0, swiper), s => s.position = position);
		}
		With<scr_MenuColorChange>(background, c => c.swiper = swiper);
		return swiper;
	}

	static void Menu()
	{
		Swiper("menuPosition", Common(ColorNumber.REDBACKGROUND));
		Juicy(Text("obj_MainName", "Zeroes", 0, 8, 0)).AddComponent<scr_MainName>();
		Button<scr_MenuPlay>("obj_Play", 0, -1, 0, null, 8, 5);
		Setting<scr_MusicButton>("obj_MusicSetting", "musicSetting", -6);
		Setting<scr_SettingsButton>("obj_SoundSetting", "soundSetting", 0);
		// Setting returns the GameObject, so the scr_HideOnPlatform set to web is added to the
		// vibrate button itself.
		With<scr_HideOnPlatform>(Setting<scr_SettingsButton>("obj_VibrateSetting", "vibrateSetting", 6), h => h.platform = scr_HideOnPlatform.Platforms.web);
		Button<scr_FacebookButton>("obj_Facebook", -18, -14, 0, null, 4, 4);
		Button<scr_TwitterButton>("obj_Twitter", -12, -14, 0, null, 4, 4);
		Button<scr_WebButton>("obj_Web", 12, -14, 0, null, 4, 4);
		// A plain image with a collider rather than a Button, so it has no shadow or sounds.
		GameObject moreGames = Image("obj_MoreGames", 18, -14, 0, 4, 4, collider: true);
		With<scr_OpenWebSite>(moreGames, w => w.url = "http://www.zeroes-studio.example/games");
		With<scr_HideOnPlatform>(moreGames, h => h.platform = scr_HideOnPlatform.Platforms.android);
		GameObject counters = Make("obj_Counters", 0, 0);
		counters.AddComponent<scr_AppStartsCounter>();
		counters.AddComponent<scr_FirstStartTime>();
	}

	static void LevelSelect()
	{
		// Iterating a Transform visits its children, here the five sections in order, so section
		// runs 1 to 5 as the world number; section 2 gets sc_W2Lvl01 to sc_W2Lvl03, fifteen
		// buttons in all.
		GameObject swiper = Swiper("levelSelectPosition", Common(ColorNumber.BLUEBACKGROUND));
		int section = 0;
		foreach (Transform world in swiper.transform)
		{
			section++;
			for (int level = 1; level <= 3; level++)
				LevelButton(world.gameObject, swiper, section, level);
		}
		GameObject positioner = Image("obj_Positioner", -6, -14, 0, 2, 2);
		positioner.AddComponent<scr_ColorSetter>();
		With<scr_LevelSelectPositionerColor>(positioner, p => p.swiper = swiper);
		Button<scr_BackToMenuButton>("obj_BackToMenu", -19, 13, 0, null, 4, 4);
	}

	/** A level button: locked ones start not clickable, the first level of worlds 2 to 5 is open by default. */
	static void LevelButton(GameObject section, GameObject swiper, int world, int level)
	{
		// World 1, level 2 gives "sc_W1Lvl02", and Substring(3) then names the object obj_W1Lvl02.
		string levelName = "sc_W" + world + "Lvl" + level.ToString("00");
		// Buttons sit at local x -15, -5 and 5 in their section, 6 x 6, tagged LevelSelectButton.
		scr_LevelSelectButton button = Button<scr_LevelSelectButton>("obj_" + levelName.Substring(3), -15 + (level - 1) * 10, 0, 0, section, 6, 6, "LevelSelectButton");
		GameObject o = button.gameObject;
		// The Text child starts empty; the level number is only stored in button.text.
		Text("Text", "", 0, 0, -0.5f, o);
		button.text = level.ToString();
		button.levelName = levelName;
		button.SwipeControlerLogic = swiper;
		// For example, W1Lvl01 and W2Lvl02 start with false, and W2Lvl01 starts with true.
		button.isClickable = world > 1 && level == 1;
		With<scr_LevelSelector>(o, s =>
		{
			s.shadow = button.shadow;
			// The circle and check are children near the top right at (2, 2), in front of the
			// button at z -1 and -1.5; the lock is centred, behind it at z 0.5.
			s.circle = Juicy(Image("obj_Circle", 2, 2, -1, 2, 2, o));
			s.check = Juicy(Image("obj_Check", 2, 2, -1.5f, 1, 1, o));
			s.locked = Image("obj_Locked", 0, 0, 0.5f, 3, 3, o);
			s.levelCompleteShow = o.AddComponent<AudioSource>();
			s.levelUnlockedShow = o.AddComponent<AudioSource>();
		});
		o.AddComponent<scr_DeactivateIfNotOnScreen>();
	}

	struct OperatorSpec { public Operations operation; public int value, pins; public float x, y; }

	static OperatorSpec Operator(Operations operation, int value, float x, float y, int pins)
	{
		return new OperatorSpec { operation = operation, value = value, x = x, y = y, pins = pins };
	}

	/** A level of world 1: dots given as x, y, value triples on a grid of 10, and operators with their pins 10 apart. */
	static void Level(float[] dots, params OperatorSpec[] operators)
	{
		Common(ColorNumber.BLUEBACKGROUND);
		GameObject controler = Make("obj_LevelControler", 0, 0, 0, null, "LevelControler");
		With<scr_LevelControler>(controler, c =>
		{
			c.levelCompleteSound = controler.AddComponent<AudioSource>();
			c.color = ColorNumber.BLUEBACKGROUND;
			c.completed = CompletedTable();
			c.ratingTable = RatingTable();
		});
		// The level controller also carries the multitouch and layer scripts, which get the
		// operator layer mask.
		With<scr_OperatorMultitouch>(controler, m => m.mask = 1 << OperatorLayer);
		controler.AddComponent<scr_OperatorLayers>();
		scr_PauseButton pause = Button<scr_PauseButton>("obj_Pause", 20, 14, 0, null, 4, 4, "Pause");
		pause.pauseTable = PauseTable();
		pause.color = ColorNumber.BLUEBACKGROUND;
		// The level number and its shadow start empty, with the shadow offset by (0.2, -0.2).
		GameObject shadow = Juicy(Text("obj_LevelNumberShadow", "", 0.2f, 13.8f, 1));
		With<scr_LevelNumber>(Juicy(Text("obj_LevelNumber", "", 0, 14, 0)), n => n.shadow = shadow);
		// Dots are read three numbers at a time: i = 0 makes obj_Dot1 and i = 3 makes obj_Dot2.
		// They are 6 x 6 with a collider and tagged Dot, which scr_Pin searches for.
		for (int i = 0; i < dots.Length; i += 3)
		{
			GameObject dot = Juicy(Image("obj_Dot" + (i / 3 + 1), dots[i], dots[i + 1], 0, 6, 6, null, "Dot", true));
			GameObject text = Juicy(Text("obj_Dot" + (i / 3 + 1) + "Text", "", 0, 0, -0.5f, dot));
			// Reading dots[i + 2] inside the lambda works because With calls it at once, while i
			// still has this iteration's value.
			With<scr_Dot>(dot, d => { d.value = dots[i + 2]; d.dotText = text.GetComponent<TextMesh>(); });
		}
		int number = 0;
		foreach (OperatorSpec spec in operators)
		{
			// Width is pins * 10 - 4: one pin gives 6, two pins give 16.
			GameObject o = Juicy(Image("obj_Operator" + ++number, spec.x, spec.y, 0, spec.pins * 10 - 4, 6, null, "Operator", true));
			o.layer = OperatorLayer;
			With<scr_ColorSetter>(o, c => c.color = ColorNumber.ORANGE);
			With<scr_Operator>(o, op =>
			{
				op.operation = spec.operation;
				op.value = spec.value;
				op.startClickSound = o.AddComponent<AudioSource>();
				op.endClickSound = o.AddComponent<AudioSource>();
				op.placedClickSound = o.AddComponent<AudioSource>();
			});
			// Pin x is (pin - (pins - 1) / 2) * 10 relative to the operator: two pins sit at -5
			// and 5, one pin at 0. scr_Pin.attachToDot hands the dot transform.parent, which is
			// this operator.
			for (int pin = 0; pin < spec.pins; pin++)
				Make("obj_Pin", (pin - (spec.pins - 1) / 2f) * 10, 0, 0, o, "Pin").AddComponent<scr_Pin>();
			// The value text and the exponent text are children in front of the operator, told
			// apart by their tags.
			Text("obj_Operator" + number + "Text", "", 0, 0, -1, o, "OperatorText").AddComponent<scr_TextValueLayer>();
			Text("obj_Operator" + number + "Exponent", "", 1.5f, 1.5f, -1, o, "OperatorExponent").AddComponent<scr_TextValueLayer>();
		}
	}

	static GameObject PauseTable()
	{
		// Unlike the completed and rating tables, the pause table gets a collider.
		GameObject table = Juicy(Image("obj_PauseTable", 0, 0, 0, 26, 12, null, "PauseTable", true));
		table.AddComponent<scr_ColorSetter>();
		With<scr_SoundControler>(table, s => s.mixer = mixer);
		table.AddComponent<scr_PauseTable>();
		Button<scr_ResumeLevelButton>("obj_Resume", -8, 0, -1, table);
		Button<scr_ReplayButton>("obj_Replay", 0, 0, -1, table);
		Button<scr_LevelSelectionScreenBackButton>("obj_LevelSelect", 8, 0, -1, table);
		// MakeAsset takes the table and all its buttons out of the scene's objects, so they appear
		// only once a script copies the prefab.
		return Engine.MakeAsset(table);
	}

	static GameObject CompletedTable()
	{
		GameObject table = Juicy(Image("obj_LevelCompletedTable", 0, 0, 0, 30, 12, null, "LevelCompletedTable"));
		table.AddComponent<scr_ColorSetter>();
		// Both tables use scr_PauseTable; completedTable marks this one as the end-of-level table.
		With<scr_PauseTable>(table, t => t.completedTable = true);
		GameObject praise = Text("obj_Praise", "", 0, 3, -1, table);
		// The praise shadow is a child of the praise text, offset by (0.2, -0.2).
		With<scr_AmazingTextGenerator>(praise, a => a.shadow = Text("obj_PraiseShadow", "", 0.2f, -0.2f, 1, praise));
		Button<scr_LevelSelectionScreenBackButton>("obj_LevelSelect", -8, -2, -1, table);
		Button<scr_ReplayButton>("obj_Replay", 0, -2, -1, table);
		Button<scr_NextLevelButton>("obj_NextLevel", 8, -2, -1, table);
		return Engine.MakeAsset(table);
	}

	static GameObject RatingTable()
	{
		GameObject table = Juicy(Image("obj_RatingTable", 0, -12, -12, 30, 8));
		With<scr_Rating>(table, r =>
		{
			r.question = Text("obj_Question", "Do you enjoy Zeroes?", 0, 2, -1, table);
			r.rateQuestion = Text("obj_RateQuestion", "Would you rate it?", 0, 2, -1, table);
			r.feedbackQuestion = Text("obj_FeedbackQuestion", "Would you send us your feedback?", 0, 2, -1, table);
			r.thankYou = Text("obj_ThankYou", "Thank you!", 0, 0, -1, table);
			r.yesButton = Button<scr_RatingYesButton>("obj_Yes", -5, -1.5f, -1, table).gameObject;
			r.noButton = Button<scr_RatingNoButton>("obj_No", 5, -1.5f, -1, table).gameObject;
			// Each answer button also gets the table, next to the table's own references to the
			// buttons.
			r.yesButton.GetComponent<scr_RatingYesButton>().RatingTable = table;
			r.noButton.GetComponent<scr_RatingNoButton>().RatingTable = table;
			// Only the first question shows at the start; scr_Rating.showQuestion later hides it
			// and shows one of these, and showThankYou hides them and shows the thanks.
			r.rateQuestion.SetActive(false);
			r.feedbackQuestion.SetActive(false);
			r.thankYou.SetActive(false);
		});
		return Engine.MakeAsset(table);
	}

	/** The tutorial of the first level: the hand, the bubbles over the dots and the tutorial table. */
	static void Tutorial()
	{
		// Needs at least two objects tagged Operator, which W1Lvl01 creates before calling
		// Tutorial.
		GameObject[] operators = GameObject.FindGameObjectsWithTag("Operator");
		GameObject[] fakes = new GameObject[2], texts = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			fakes[i] = Juicy(Image("obj_HandOperator" + (i + 1), 0, -30, -19, 16, 6, alpha: 0));
			texts[i] = Juicy(Text("obj_HandOperator" + (i + 1) + "Text", "-1", 0, 0, -0.5f, fakes[i], alpha: 0));
		}
		Sprite pointing = new Sprite("spr_Hand", 3, 4), pressing = new Sprite("spr_HandClicked", 3, 4);
		// The hand also starts transparent and below the view.
		GameObject hand = Juicy(Image("obj_Hand", 11.6f, -30, -20, 3, 4, alpha: 0));
		With<scr_HandMove>(hand, h =>
		{
			h.nonClicked = pointing;
			h.clicked = pressing;
			h.firstOperator = fakes[0];
			h.secondOperator = fakes[1];
			h.firstOperatorText = texts[0];
			h.secondOperatorText = texts[1];
			h.firstRealOperator = operators[0];
			h.secondRealOperator = operators[1];
		});
		Sprite green = new Sprite("spr_GreenSmile", 1, 1), red = new Sprite("spr_RedSmile", 1, 1);
		GameObject[] bubbles = new GameObject[3];
		string[] sides = { "Left", "Center", "Right" };
		for (int i = 0; i < 3; i++)
		{
			// Bubbles sit at y 7 above x -10, 0 and 10, the x positions of W1Lvl01's three dots;
			// each is tied to obj_Dot1Text, obj_Dot2Text or obj_Dot3Text by name.
			GameObject bubble = Juicy(Image("obj_Bubble" + sides[i], -10 + i * 10, 7, 0, 5, 4));
			GameObject dotText = GameObject.Find("obj_Dot" + (i + 1) + "Text");
			With<scr_tutorialBubble>(bubble, b =>
			{
				b.number = Juicy(Text("obj_Bubble" + sides[i] + "Number", "", -0.8f, 0, -0.5f, bubble));
				b.smile = Juicy(Image("obj_Bubble" + sides[i] + "Smile", 1, 0, -0.5f, 1, 1, bubble));
				b.shadow = Juicy(Image("obj_Bubble" + sides[i] + "Shadow", 0.2f, -0.2f, 1, 5, 4, bubble));
				b.dotNumber = dotText;
				b.greenSmile = green;
				b.redSmile = red;
			});
			bubbles[i] = bubble;
		}
		With<scr_TutorialControler>(Make("obj_TutorialControler", 0, 0), t =>
		{
			t.hand = hand;
			t.operatorOne = fakes[0];
			t.operatorTwo = fakes[1];
			t.tutorialBubleLeft = bubbles[0];
			t.tutorialBubleCenter = bubbles[1];
			t.tutorialBubleRight = bubbles[2];
		});
		GameObject table = Image("obj_TutorialTable", 0, 12, 0, 24, 5);
		// Parts are children of the table at x -8, -4, 0, 4 and 8; each shadow is a child of its
		// part, named after it with a Shadow suffix.
		Func<string, float, GameObject> part = (name, x) => Image("obj_Tutorial" + name, x, 0, -1, 3, 3, table);
		Func<GameObject, GameObject> shadowOf = o => Image(o.name + "Shadow", 0.2f, -0.2f, 1, 3, 3, o);
		With<scr_TutorialTable>(table, t =>
		{
			t.firstDot = part("FirstDot", -8);
			t.cross = part("Cross", -4);
			t.arrow = part("Arrow", 0);
			t.secondDot = part("SecondDot", 4);
			t.ok = part("Ok", 8);
			t.firstDotShadow = shadowOf(t.firstDot);
			t.crossShadow = shadowOf(t.cross);
			t.arrowShadow = shadowOf(t.arrow);
			t.secondDotShadow = shadowOf(t.secondDot);
			t.okShadow = shadowOf(t.ok);
			t.firstDotText = Text("obj_TutorialFirstDotText", "1", 0, 0, -0.5f, t.firstDot);
			t.secondDotText = Text("obj_TutorialSecondDotText", "0", 0, 0, -0.5f, t.secondDot);
		});
	}
}
