/*
 * Reloads the current scene with the current background colour after hiding the pause table.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class scr_ReplayButton : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics ();
	
	public scr_ReplayButton(){}

	public override void Start () {
		
		base.Start ();
	}


	public override void clickAction(){
		// A finished level counts as a completed run: it reports analytics and resets restarts and
		// timer; otherwise only the restart count grows and the timer is not restarted.
		if (GameObject.FindWithTag ("LevelControler").GetComponent<scr_LevelControler> ().isLevelFinished ()) {//this level was finished, not an extra restart
			scr_Analytics.sendLevelComplete("Restarted");
			scr_Analytics.sendRatingTable();

			LevelRestartsCounter.restartsToZero ();
			Camera.main.GetComponent<scr_ScalableTime> ().restartTime ();
		} else {
			LevelRestartsCounter.addRestart();					
		}

		transform.GetComponentInParent<scr_PauseTable> ().animateOnHide ();

		GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ().goToLevel (Application.loadedLevelName, getTransitionColor());

	}

	private int getTransitionColor(){
		
		return GameObject.FindGameObjectWithTag ("Background").GetComponent<scr_ColorSetter> ().getColor ();
	}
}
