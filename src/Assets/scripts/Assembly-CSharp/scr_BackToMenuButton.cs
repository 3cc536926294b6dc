using UnityEngine;
using System;

public class scr_BackToMenuButton : Button 
{

	public scr_BackToMenuButton(){}


	public override void Start(){
		base.Start ();
	}

	public override void clickAction(){
		
		GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ().goToLevel ("menu", getTransitionColor ());
	}
	
	private int getTransitionColor(){
		
		string color = GameObject.FindGameObjectWithTag ("SwipeControler").GetComponent<scr_Swipe> ().getSelectedColor ();
		return translateColorStringToInt (color);
	}
	
	private int translateColorStringToInt(string color){
		if (color.Equals ("Red"))
			return 3;
		else if (color.Equals ("Blue"))
			return 1;
		else if (color.Equals ("Green"))
			return 5;
		else if (color.Equals ("Yellow"))
			return 11;
		else if (color.Equals ("Orange"))
			return 13;
		return -1;
	}
}
