/*
 * Main menu play button: it wiggles to draw attention, first 5 s after start and then every 30 s,
 * and on click sends the settings analytics, restarts the timer and loads either the first level
 * or level select. The transition colour follows the swipe controller's selected colour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class scr_MenuPlay : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics ();
	
	public scr_MenuPlay(){}

	public override void Start () {
		base.Start ();
		StartCoroutine(shake(5.0f));
	}
	
	/// <summary>
	/// Each run queues one shake and starts a fresh coroutine for the next, so the wait is 5 s only
	/// the first time and 30 s afterwards; the chain stops when the object is deactivated or
	/// destroyed.
	/// </summary>
	IEnumerator shake(float time) {
		yield return new WaitForSeconds(time);
		shakeAnimation ();
		StartCoroutine(shake(30.0f));
	}
	
	/// <summary>
	/// Queues, in order: zoom 1 to 1.1 over 1 s, seven rotation swings alternating +0.05 and -0.05
	/// at 0.05 s each, a return to 0, a 0.5 s pause and a zoom back to 1.0. Each rotation's start
	/// value is read now, not when it plays.
	/// </summary>
	private void shakeAnimation(){
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 1, 1.1f, 1.0f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, 0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, -0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, 0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, -0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, 0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, -0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, 0.05f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ROTATE, scr_Juiciness.NOEASE, transform.rotation.z, 0.00f, 0.05f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.PAUSE, scr_Juiciness.NOEASE, transform.rotation.z, 0.00f, 0.5f);
		GetComponent<scr_Juiciness> ().addAnimation (scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 1.1f, 1.0f, 1.0f);
	}

	public override void clickAction(){

		scr_Analytics.sendStartMenuInfo ();

		Camera.main.GetComponent<scr_ScalableTime> ().restartTime ();

		moveToNextScene ();

		


	}

	private float getTime(){
		return Camera.main.GetComponent<scr_ScalableTime> ().getTotalTimeFromLevelStart ();
	}

	private string getSelectedColor(){
		return GameObject.Find ("SwipeControler").GetComponent<scr_Swipe> ().getSelectedColor ();
	}

	private int getVibrations(){
		return PlayerPrefs.GetInt ("vibrateSetting", 1);
	}
	
	private int getSound(){
		return PlayerPrefs.GetInt ("soundSetting", 1);
	}

	private void moveToNextScene(){
		
		GameObject load = GameObject.FindGameObjectWithTag("Load");
		scr_SaveLoadLevels saveLoadManager = new scr_SaveLoadLevels ();
	

		// While the first level is locked the player is sent straight into it; otherwise to level
		// select.
		if (saveLoadManager.getPlatformSaveSystem ().getState ("sc_W1Lvl01") == scr_SaveLoadLevels.LOCKED) {
			load.GetComponent<scr_LoadLevel> ().goToLevel ("sc_W1Lvl01", translateColorStringToInt (getSelectedColor ()));
		} else {			
			load.GetComponent<scr_LoadLevel> ().goToLevel ("levelSelect", translateColorStringToInt (getSelectedColor ()));
		}
	}
	
	/// <summary>
	/// Same exact, case-sensitive colour mapping as scr_BackToMenuButton; unknown names give -1.
	/// </summary>
	private int translateColorStringToInt(string color){
		if (color.Equals ("Red"))
			return (int)scr_ColorSetter.colorNumber.REDBACKGROUND;
		else if (color.Equals ("Blue"))
			return (int)scr_ColorSetter.colorNumber.BLUEBACKGROUND;
		else if (color.Equals ("Green"))
			return (int)scr_ColorSetter.colorNumber.GREENBACKGROUND;
		else if (color.Equals ("Yellow"))
			return (int)scr_ColorSetter.colorNumber.YELLOWBACKGROUND;
		else if (color.Equals ("Orange"))
			return (int)scr_ColorSetter.colorNumber.ORANGEBACKGROUND;
		else return -1;
	}
}
