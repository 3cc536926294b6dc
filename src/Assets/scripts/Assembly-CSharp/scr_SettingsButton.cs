/*
 * Same toggle as scr_MusicButton: flips the PlayerPrefs int named SettingName between 1 and 0 and
 * swaps button and shadow sprites, with a missing key read as 1.
 */
using UnityEngine;

public class scr_SettingsButton : Button 
{

	public Sprite settingOff, settingOffShadow, settingOn, settingOnShadow;
	public string SettingName;	
	
	public scr_SettingsButton(){}

	public override void Start () {
		base.Start ();
		
		// Only a stored 0 changes the sprites here; otherwise the object keeps the sprites it
		// started with.
		if (PlayerPrefs.GetInt (SettingName, 1) == 0) {//recover state from PlayerPrefs
			GetComponent<SpriteRenderer> ().sprite = settingOff;
			shadow.GetComponent<SpriteRenderer>().sprite = settingOffShadow;
		}
		
	}
	
	public override void clickAction(){
		
		if (PlayerPrefs.GetInt (SettingName, 1) == 1) {			
			PlayerPrefs.SetInt (SettingName, 0);
			GetComponent<SpriteRenderer> ().sprite = settingOff;
			shadow.GetComponent<SpriteRenderer>().sprite = settingOffShadow;
			Vibration.VibrateIfOn(30);
		} else {
			PlayerPrefs.SetInt (SettingName, 1);
			Debug.Log(PlayerPrefs.GetInt (SettingName, 1));
			GetComponent<SpriteRenderer> ().sprite = settingOn;
			shadow.GetComponent<SpriteRenderer>().sprite = settingOnShadow;
			Vibration.VibrateIfOn(30);
		}
	}
}
