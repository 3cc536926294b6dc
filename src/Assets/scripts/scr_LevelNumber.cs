/*
 * Shows the current level as "Level <world>-<level>" on a text mesh and on its shadow copy. The
 * text starts visible and fades out after a delay. scr_LevelControler calls show() to fade it back
 * in when the level is finished.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class scr_LevelNumber : MonoBehaviour {
	public GameObject shadow;
	private scr_Juiciness juiciness;
	private scr_Juiciness shadowJuiciness;
	private TextMesh textMesh;
	private TextMesh shadowTextMesh;
	
	void Start () {
		juiciness = GetComponent<scr_Juiciness> ();
		shadowJuiciness = shadow.GetComponent<scr_Juiciness> ();
		textMesh = GetComponent<TextMesh> ();
		shadowTextMesh = shadow.GetComponent<TextMesh> ();
		// The scene named "tutorial" keeps the text set in the editor, because its name does not
		// have the sc_W…Lvl… form. Parsing drops leading zeros, so sc_W1Lvl03 shows "Level 1-3".
		if (Application.loadedLevelName != "tutorial") {
			string[] levelName = splitLevelName();
			int worldNumber = int.Parse (levelName [0]);
			int levelNumber = int.Parse (levelName [1]);
			GetComponent<TextMesh> ().text = "Level " + worldNumber + "-" + levelNumber;
			shadow.GetComponent<TextMesh> ().text = "Level " + worldNumber + "-" + levelNumber;
		}
		hide ();
	}

	void Update () 
	{
	}

	private string [] splitLevelName()
	{
		string replace = Application.loadedLevelName;
		replace = replace.Replace ("sc_W", string.Empty);
		string[] split = Regex.Split (replace, "Lvl");
		return split;
	}

	public void show()
	{
		shadowJuiciness.stopAllAnimations ();
		juiciness.stopAllAnimations ();
		// The fade starts from the current alpha, so a text that is partly faded rises smoothly to
		// 1 over 0.2 seconds.
		shadowJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, shadowTextMesh.color.a, 1f, 0.2f);
		juiciness.addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, textMesh.color.a, 1f, 0.2f);
	}

	public void hide()
	{
		shadowJuiciness.stopAllAnimations ();
		juiciness.stopAllAnimations ();
		// A 2.5-second WAIT is queued before the 2-second fade to alpha 0. That keeps the label
		// fully visible for about 2.5 seconds after the scene loads.
		shadowJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.OUTCUBIC, 1f, 0f, 2.5f);
		juiciness.addAnimation (scr_Juiciness.WAIT, scr_Juiciness.OUTCUBIC, 1f, 0f, 2.5f);
		shadowJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, shadowTextMesh.color.a, 0f, 2f);
		juiciness.addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, textMesh.color.a, 0f, 2f);
	}
}
