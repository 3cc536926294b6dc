/*
 * On click, logs a Facebook click event and opens the external page in the browser.
 */
using UnityEngine;

public class scr_FacebookButton : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics ();

	public scr_FacebookButton(){}

	public override void clickAction(){
		scr_Analytics.sendFacebookClick ();
		Application.OpenURL("https://facebook.com/ZeroesGame");
	}

}
