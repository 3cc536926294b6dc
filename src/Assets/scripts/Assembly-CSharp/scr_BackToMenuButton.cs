/*
 * Returns to the menu scene, using the colour selected in the swipe controller as the transition
 * colour.
 */
using UnityEngine;
using System;

public class scr_BackToMenuButton : Button 
{

	public scr_BackToMenuButton(){}


	public override void Start(){
		base.Start ();
	}

	public override void clickAction(){
		
		// Both the Load and SwipeControler tagged objects must exist, or this throws a
		// NullReferenceException.
		GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ().goToLevel ("menu", getTransitionColor ());
	}
	
	private int getTransitionColor(){
		
		string color = GameObject.FindGameObjectWithTag ("SwipeControler").GetComponent<scr_Swipe> ().getSelectedColor ();
		return translateColorStringToInt (color);
	}
	
	/// <summary>
	/// Exact, case-sensitive match on the five colour names; anything else, e.g. "red", yields -1.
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
		return -1;
	}
}
