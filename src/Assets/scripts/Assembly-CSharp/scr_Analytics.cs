/*
 * Builds and sends Unity Analytics custom events: level completion with time and next action, the
 * menu's sound, music and vibration settings, link clicks and the rating table outcome. Values are
 * read at send time from PlayerPrefs, the loaded scene, the main camera's timer and scene objects
 * found by name, so those objects must be present when a method is called.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class scr_Analytics
{
	/// <summary>
	/// State codes read from scr_Rating; they match the ones scr_RatingYesButton and
	/// scr_RatingNoButton set.
	/// </summary>
	private const int FINISHED = 2;
	private const int IGNORED = 0;
	private const int YES = 1;
	private const int NO = 2;
	private const int YESYES = 3;
	private const int NOYES = 5;

	public scr_Analytics(){

	}

	public void sendLevelComplete(string nextAction){
		// The scene name goes into the event name, so each level produces its own event, e.g.
		// "Level Complete: sc_W1Lvl03".
		string eventName = "Level Complete: ";
		eventName += getLevelName();
		Dictionary<string, object> infoToSend = new Dictionary<string, object> ();
		infoToSend.Add ("Time", getTotalTime ());
		infoToSend.Add ("Finished already", wasLevelFinishedWhenLevelStarted ());
		infoToSend.Add ("Next action", nextAction);
		Analytics.CustomEvent(eventName, infoToSend );
	}

	public void sendStartMenuInfo(){

		string music, sound, vibrations;
		
		// A setting counts as on only when it equals 1, which is also the default for a missing
		// key; each setting is sent as its own event without parameters.
		if (getMusic () == YES) {
			music = "Music on";
		} else {
			music = "Music off";
		}
		
		if (getSound () == YES) {
			sound = "Sound on"; 
		} else {
			sound = "Sound off";
		}
		
		if (getVibrations () == YES) {
			vibrations = "Vibrations on";
		} else {
			vibrations = "Vibrations off";
		}
		
		Analytics.CustomEvent (music);
		Analytics.CustomEvent (sound); 
		Analytics.CustomEvent (vibrations);
	}
	
	public void sendFacebookClick(){
		Analytics.CustomEvent ("Facebook click");
	}

	public void sendTwitterClick(){
		Analytics.CustomEvent ("Twitter click");
	}

	public void sendWebClick(){
		Analytics.CustomEvent ("Web click");
	}

	public void sendRatingTable(string action){
		string eventName = "Rating table";
		Dictionary<string, object> infoToSend = new Dictionary<string, object> ();
		infoToSend.Add ("Action", action);
		infoToSend.Add ("Number of starts", getNumberOfPlays());
		infoToSend.Add ("Days from install", getTimeFormInstall());
		infoToSend.Add ("Number of finished levels", getNumberOfFinishedLevels());		
		Analytics.CustomEvent (eventName, infoToSend );
	}

	public void sendRatingTable(){
		// Nothing is sent when no rating table clone is in the scene.
		GameObject ratingTable = GameObject.Find ("obj_RatingTable(Clone)");

		if (ratingTable != null) {
			int state = ratingTable.GetComponent<scr_Rating> ().getState ();
			string action = string.Empty;
			// Any other state leaves the action empty, but the event is still sent.
			switch (state) {
			case IGNORED:
				action = "Ignored";
				break;	
			case YES:
				action = "Enjoyed, ignored";
				break;	
			case NO:
				action = "Not enjoyed, ignored";
				break;	
			case YESYES:
				action = "Enjoyed, rated";
				break;	
			case NOYES:
				action = "Not enjoyed, feedback";
				break;	
			default: 
				break;
			}
		
			sendRatingTable (action);
		}
	}

	private float getTotalTime(){
		return Camera.main.GetComponent<scr_ScalableTime> ().getTotalTimeFromLevelStart ();
	}

	private int getVibrations(){
		return PlayerPrefs.GetInt ("vibrateSetting", YES);
	}

	private int getSound(){
		return PlayerPrefs.GetInt ("soundSetting", YES);
	}
	
	private int getMusic(){
		return PlayerPrefs.GetInt ("musicSetting", YES);
	}

	private string getLevelName(){
		return Application.loadedLevelName;
	}

	private int getNumberOfPlays(){
		return PlayerPrefs.GetInt ("numberOfStarts", 0);
	}

	private double getTimeFormInstall(){

		System.DateTime dateTime;
		string stringDateTime = PlayerPrefs.GetString ("FirstStartTime", string.Empty);
		// If the stored value is missing or unparsable, dateTime keeps DateTime.MinValue and the
		// result becomes the days since year 1.
		System.DateTime.TryParse(stringDateTime, out dateTime);

		double days = System.DateTime.Now.Subtract (dateTime).TotalDays;

		return days;
	}

	private int getNumberOfFinishedLevels(){
		// Each call builds a fresh save manager to count completed levels.
		scr_SaveLoadLevels saveLoadLevels = new scr_SaveLoadLevels ();
		return  saveLoadLevels.getPlatformSaveSystem().getNumberOfCompletedLevels ();
	}

	private bool wasLevelFinishedWhenLevelStarted(){
		return GameObject.Find ("obj_LevelControler").GetComponent<scr_LevelControler> ().getWasFinishedAlready ();
	}
	
}
