/*
 * On click, logs a web click event and opens the external site in the browser.
 */
using UnityEngine;

public class scr_WebButton : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics ();
	
	public scr_WebButton(){}

	public override void clickAction(){
		scr_Analytics.sendWebClick ();
		Application.OpenURL("http://www.zeroes-studio.example");
	}
}
