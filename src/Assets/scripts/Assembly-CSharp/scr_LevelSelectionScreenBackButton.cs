/*
 * Pause-table button that leaves a level for the level select scene, reporting the exit, resetting
 * the timer and restart count, and hiding the pause table first.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class scr_LevelSelectionScreenBackButton : Button 
{

	private scr_Analytics scr_Analytics = new scr_Analytics ();


	public scr_LevelSelectionScreenBackButton(){}

	public override void Start(){
		base.Start ();
	}
	
	public override void clickAction(){

		// Analytics goes first, since sendLevelComplete reads the time from level start before
		// restartTime runs.
		sendAnalytics();

		Camera.main.GetComponent<scr_ScalableTime> ().restartTime ();
		LevelRestartsCounter.restartsToZero ();
		transform.GetComponentInParent<scr_PauseTable> ().animateOnHide ();
		GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ().goToLevel ("levelSelect", getTransitionColor ());

	}

	private void sendAnalytics(){
		
		string action;
		if(GameObject.FindWithTag("LevelControler").GetComponent<scr_LevelControler> ().isLevelFinished()){
			action = "Quit, completed";
		}else{
			action = "Quit, not completed";
		}
		
		scr_Analytics.sendLevelComplete(action);
		scr_Analytics.sendRatingTable ();
		
	}
	
	private int getTransitionColor(){
		
		// Keeps the current background colour for the transition.
		return GameObject.FindGameObjectWithTag ("Background").GetComponent<scr_ColorSetter> ().getColor ();
	}

}
