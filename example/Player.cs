/*
 * Turns one line of text into simulated player input and reports what the main camera sees. Run
 * splits the line into words, parses every word after the first as an invariant-culture float with
 * NaN marking non-numbers, and picks a command by its name and word count. Clicks and drags are
 * converted from world to screen coordinates and fed to Input either as one touch with finger id 0
 * or as the mouse, by the flag given at construction, with one engine frame per input step. Each
 * click, drag and back then runs CommandSeconds of frames. Show walks the active objects and lists
 * those near the view that draw something.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/**
 * The Unity player's part for input: turns a player's commands into mouse or touch input
 * (touch with --android), runs the frames, and shows what is on the screen.
 */
public class Player
{
	/// <summary>
	/// Frames run after Boot and after each click, drag and back; Engine.RunSeconds turns 1 s into
	/// Math.Round(1 / 0.02) = 50 frames.
	/// </summary>
	public const float CommandSeconds = 1;
	const int DragSteps = 10;
	/// <summary>
	/// Alpha threshold for Show: an alpha below it would print as 00 in hex(), since alpha * 255
	/// &lt; 0.5 rounds to 0, so such objects are left out.
	/// </summary>
	const float Visible = 0.5f / 255;
	readonly bool touch;

	public Player(bool touch)
	{
		this.touch = touch;
		// Sets the platform the game scripts read, so a touch player also reports Android to them.
		Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
	}

	/** Starts the game as the Unity player does: registers the scenes and loads the first one. */
	public static void Boot(string scene)
	{
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.RunSeconds(CommandSeconds);
	}

	/** Runs one command; false once the game is to stop. */
	public bool Run(string line)
	{
		// Splits on spaces and tabs and drops empty entries, so a blank line gives no words and an
		// empty command.
		string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// number[k] is the float of word[k + 1], or NaN if it doesn't parse; for example "drag
		// obj_Play 3 x" gives {NaN, 3, NaN}, which the drag check then rejects because of the last
		// NaN.
		float[] number = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		string command = word.Length > 0 ? word[0] : "";
		// Each command is matched by name and exact word count, and the NaN checks reject
		// non-numeric arguments; "drag NAME X Y" skips number[0] because that word is the name.
		// Any other non-empty line prints the usage line, and an empty one does nothing.
		if (command == "show" && word.Length == 1)
			Console.Write(Show());
		else if (command == "click" && word.Length == 2)
			Click(word[1]);
		else if (command == "click" && word.Length == 3 && !number.Contains(float.NaN))
			Click(new Vector2(number[0], number[1]));
		else if (command == "drag" && word.Length == 4 && !number.Skip(1).Contains(float.NaN))
			Drag(word[1], new Vector2(number[1], number[2]));
		else if (command == "drag" && word.Length == 5 && !number.Contains(float.NaN))
			Drag(new Vector2(number[0], number[1]), new Vector2(number[2], number[3]));
		else if (command == "back" && word.Length == 1)
			Back();
		else if (command == "wait" && word.Length == 2 && !float.IsNaN(number[0]))
			Engine.RunSeconds(number[0]);
		else if (command == "quit" && word.Length == 1)
			return false;
		else if (command != "")
			Console.WriteLine("Commands: show, click NAME, click X Y, drag NAME X Y, drag X1 Y1 X2 Y2, back, wait SECONDS, quit");
		// False when a script asked the engine to quit during the frames just run, which makes
		// Program stop reading lines.
		return !Engine.QuitRequested;
	}

	/// <summary>
	/// Throws ArgumentException when GameObject.Find gives null; Program catches it, prints the
	/// message and keeps reading. The z of the position is dropped by the conversion to Vector2.
	/// </summary>
	static Vector2 positionOf(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("No active object named " + name);
		return found.transform.position;
	}

	static Vector2 screen(Vector2 world) { return Camera.main.WorldToScreenPoint(world); }

	public void Click(string name) { Click(positionOf(name)); }

	public void Click(Vector2 world)
	{
		// A click is a drag of zero steps: press, one frame, release at the same point, one frame,
		// then CommandSeconds.
		Drag(world, world, 0);
	}

	public void Drag(string name, Vector2 to) { Drag(positionOf(name), to); }

	public void Drag(Vector2 from, Vector2 to) { Drag(from, to, DragSteps); }

	/** Press at one world point, move in steps, release at the other; then one second of frames. */
	void Drag(Vector2 from, Vector2 to, int steps)
	{
		Vector2 last = screen(from);
		if (touch)
			Input.AddTouch(0, TouchPhase.Began, last, new Vector2(0, 0));
		else
			Input.PressMouse(last);
		Engine.Frame();
		for (int i = 1; i <= steps; i++)
		{
			// Interpolates in world space, then projects; with 10 steps from (0, 0) to (10, 0),
			// step i lands on world (i, 0), so the last step lands exactly on the target. The
			// touch delta is the screen move since the previous step.
			Vector2 next = screen(from + new Vector2((to.x - from.x) * i / steps, (to.y - from.y) * i / steps));
			if (touch)
				Input.AddTouch(0, TouchPhase.Moved, next, next - last);
			else
				Input.mousePosition = next;
			last = next;
			Engine.Frame();
		}
		// Release happens at the last screen point, which is the start point when steps is 0.
		if (touch)
			Input.AddTouch(0, TouchPhase.Ended, last, new Vector2(0, 0));
		else
			Input.ReleaseMouse(last);
		Engine.Frame();
		Engine.RunSeconds(CommandSeconds);
	}

	/** The back key (Escape), pressed for a frame. */
	public void Back()
	{
		// The key is held for exactly one frame so scripts polling it see it once, and is released
		// before the remaining frames run.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Engine.RunSeconds(CommandSeconds);
	}

	/** The scene's name, then each active object on the screen with a visible renderer or text. */
	public static string Show()
	{
		Camera camera = Camera.main;
		// An orthographic camera shows orthographicSize above and below its centre, and the width
		// follows the screen aspect; size 15 on 1920 x 1080 gives halfWidth 15 * 1920 / 1080 ≈
		// 26.7.
		float halfHeight = camera.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
		StringBuilder shown = new StringBuilder(Application.loadedLevelName + "\n");
		foreach (GameObject o in Engine.Objects)
		{
			Vector3 at = o.transform.position;
			// Skips objects more than one unit past the view edge on x or y, measured from the
			// camera position, and objects with a zero world scale on either axis.
			if (Math.Abs(at.x - camera.transform.position.x) > halfWidth + 1 || Math.Abs(at.y - camera.transform.position.y) > halfHeight + 1
				|| o.transform.lossyScale.x == 0 || o.transform.lossyScale.y == 0)
				continue;
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			TextMesh text = o.GetComponent<TextMesh>();
			MeshRenderer mesh = o.GetComponent<MeshRenderer>();
			// Coordinates print with at most one decimal in invariant culture, for example 12 as
			// "12" and 0.3 as "0.3".
			string place = o.name + " (" + at.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + at.y.ToString("0.#", CultureInfo.InvariantCulture) + ")";
			// A sprite counts when its renderer is enabled and its colour times its material
			// colour reaches Visible; otherwise a non-empty TextMesh is tried, using the sibling
			// MeshRenderer's material and enabled flag. An object with both is listed only by its
			// sprite.
			if (sprite != null && sprite.enabled && (sprite.color * sprite.material.color).a >= Visible)
				shown.Append(place + " " + sprite.sprite.name + " " + hex(sprite.color * sprite.material.color) + "\n");
			else if (text != null && text.text != "" && (text.color * mesh.material.color).a >= Visible && mesh.enabled)
				shown.Append(place + " \"" + text.text + "\" " + hex(text.color * mesh.material.color) + "\n");
		}
		return shown.ToString();
	}

	static string hex(Color c)
	{
		// Each channel is clamped to 0..1, scaled by 255, rounded and written as two hex digits in
		// RGBA order: white at alpha 0.5 gives 127.5, which Math.Round takes to 128, so #FFFFFF80.
		return "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2")));
	}
}
