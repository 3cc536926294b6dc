/*
 * On click, logs a Twitter click event and opens the external profile in the browser.
 */
using UnityEngine;

public class scr_TwitterButton : Button 
{
	private scr_Analytics scr_Analytics = new scr_Analytics();
	
	public scr_TwitterButton(){}

	public override void clickAction(){
		scr_Analytics.sendTwitterClick();
		Application.OpenURL("https://twitter.com/zeroes_dev");
	}

}
