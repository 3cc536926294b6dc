/*
 * Yes button of the rating table; from its state, set through changeState, it records enjoyment,
 * opens the store page or opens a feedback email, updating scr_Rating's state code.
 */
using UnityEngine;

public class scr_RatingYesButton : Button 
{
	
	private const int INITIAL = 0;
	private const int YESCLICKED = 1;
	private const int NOCLICKED = 2;
	private const int YES = 1;
	private const int YESYES = 3;
	private const int NOYES = 5;
	
	public GameObject RatingTable;
	private int state;
	
	public scr_RatingYesButton(){}
	
	public override void clickAction(){
		
		// Codes set here, 1, 3 and 5, are the ones scr_Analytics turns into enjoyed-ignored,
		// enjoyed-rated and not-enjoyed-feedback.
		switch (state) {
		case INITIAL:
			RatingTable.GetComponent<scr_Rating>().yesClicked();
			RatingTable.GetComponent<scr_Rating>().setState(YES);
			break;
		case YESCLICKED:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.Pelvevan.Zeroes");
			RatingTable.GetComponent<scr_Rating>().showThankYou();
			RatingTable.GetComponent<scr_Rating>().setState(YESYES);
			break;
		case NOCLICKED:
			Application.OpenURL("mailto:feedback@zeroes-studio.example?subject=Zeroes feedback");
			RatingTable.GetComponent<scr_Rating>().showThankYou();
			RatingTable.GetComponent<scr_Rating>().setState(NOYES);
			break;
		}
	}
	
	public void changeState(int state){
		this.state = state;
	}
	
}
