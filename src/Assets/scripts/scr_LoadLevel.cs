/*
 * Moves to another scene behind a coloured foreground and shows a loading countdown. goToLevel
 * turns off touch input, colours the foreground and the shadow, and stores the colour in
 * PlayerPrefs under "ForegroundColor". It then shows the foreground and fades in the counter.
 * Update waits until the foreground reports it has finished, then starts the asynchronous load
 * only once.
 */
using UnityEngine;
using System.Collections;

public class scr_LoadLevel : MonoBehaviour {
	public GameObject foreground;
	public GameObject shadow;
	private AsyncOperation async;
	private TextMesh textMesh;
	private scr_Juiciness hideObjectJuiciness;
	private scr_Juiciness juiciness;
	private TextMesh shadowTextMesh;
	private scr_Foreground scrForeground;
	private string levelName;
	private bool startLoad;
		
	void Start () {
		juiciness = GetComponent<scr_Juiciness> ();
		textMesh = GetComponent<TextMesh> ();
		scrForeground = foreground.GetComponent<scr_Foreground> ();
		shadowTextMesh = shadow.GetComponent<TextMesh> ();
	}

	void Update () 
	{
		// The counter counts down from 100. Before loading starts, getProgress returns 0, so the
		// text reads "100".
		textMesh.text = (100 - (int)(getProgress() * 100)).ToString ();
		shadowTextMesh.text = textMesh.text;
		if (startLoad && scrForeground.isFinished ()) 
		{
			// The flag is cleared before the coroutine starts, so later frames do not start a
			// second load.
			startLoad = false;
			StartCoroutine(load(levelName));
		}
	}

	public void goToLevel(string levelName, int color)
	{
		StaticVariables.touchInputEnabled = false;
		this.levelName = levelName;
		setForegroundColor (color);
		showForeground ();
		startLoad = true;
		juiciness.addAnimation (scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0f, 1f, 0.5f);
		juiciness.addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0f, 1f, 1f);
		shadow.GetComponent<scr_Juiciness>().addAnimation (scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0f, 1f, 0.5f);
		shadow.GetComponent<scr_Juiciness>().addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0f, 1f, 1f);
	}

	IEnumerator load (string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}

	private void showForeground ()
	{
		scrForeground.show ();
	}

	private void setForegroundColor(int color)
	{
		foreground.GetComponent<scr_ColorSetter>().setColor (color);
		PlayerPrefs.SetInt ("ForegroundColor", color);
		shadow.GetComponent<scr_ColorSetter>().setColor (color);
	}

	public float getProgress ()
	{
		if (async != null) {
			// Unity's async load progress stops at 0.9 until the scene activates, so dividing by
			// 0.9 scales it to 0–1. For example, a progress of 0.45 becomes 0.5, and the counter
			// shows "50".
			return async.progress / 0.9f;
		}
		return 0.0f;
	}
}
