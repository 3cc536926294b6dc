/*
 * Moves from the current level to the next one by parsing the scene name, sending completion
 * analytics, resetting timer and restart count, and loading the next scene with the current
 * background colour.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.Analytics;

public class scr_NextLevelButton : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics ();
	
	public scr_NextLevelButton(){}

	public override void clickAction(){

		// E.g. sc_W2Lvl20 gives world 2, level 21, which rolls over to world 3, level 1 and the
		// name sc_W3Lvl01; past world 5 the target becomes levelSelect.
		string[] split = splitLevelName ();

		// int.Parse throws if the scene name is not in the sc_W<n>Lvl<n> form.
		int worldNumber = int.Parse( split [0]);
		int nextLevelNumber = int.Parse( split [1]) + 1;

		if (nextLevelNumber > 20) {
			worldNumber ++;
			nextLevelNumber = 1;

		}

		string nextLevelName = makeNextLevelName (nextLevelNumber, worldNumber);

		scr_Analytics.sendLevelComplete ("Next level");		
		scr_Analytics.sendRatingTable ();

		Camera.main.GetComponent<scr_ScalableTime> ().restartTime ();
		LevelRestartsCounter.restartsToZero ();
		transform.GetComponentInParent<scr_PauseTable> ().animateOnHide ();

		if (worldNumber > 5)
			nextLevelName = "levelSelect";

		GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ().goToLevel (nextLevelName, getTransitionColor ());
	}

	private string[] splitLevelName(){

		string levelName = Application.loadedLevelName;
		levelName = levelName.Replace ("sc_W", string.Empty);
		string[] split = Regex.Split (levelName, "Lvl");
		return split;
	}

	private string makeNextLevelName(int nextLevelNumber, int worldNumber){

		string nextLevelString = string.Empty;
		string worldFolder = string.Empty;
		string nextLevelName = string.Empty;

		// Single-digit levels are zero-padded to two digits.
		if (nextLevelNumber < 10)
			nextLevelString = "Lvl0" + nextLevelNumber;
		else
			nextLevelString = "Lvl" + nextLevelNumber;
		
		worldFolder = "sc_W" + worldNumber;
		nextLevelName = worldFolder + nextLevelString;

		return nextLevelName;
	}
	
	private int getTransitionColor(){
		
		return GameObject.FindGameObjectWithTag ("Background").GetComponent<scr_ColorSetter> ().getColor ();
	}
}
