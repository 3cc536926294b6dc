/*
 * No button of the rating table, acting on a state set from outside through changeState: first it
 * records the not-enjoyed answer, after that it closes the dialog.
 */
using UnityEngine;

public class scr_RatingNoButton : Button 
{
	private const int INITIAL = 0;
	private const int YESCLICKED = 1;
	private const int NOCLICKED = 2;
	/// <summary>
	/// NO is the scr_Rating state code and NOCLICKED this button's own state; both are 2 but mean
	/// different things.
	/// </summary>
	private const int NO = 2;

	public GameObject RatingTable;
	private int state;
	private scr_Analytics scr_Analytics = new scr_Analytics();

	public scr_RatingNoButton(){}

	public override void clickAction(){
		
		switch (state) {
		case INITIAL:
			RatingTable.GetComponent<scr_Rating>().noClicked();
			RatingTable.GetComponent<scr_Rating>().setState(NO);
			break;
		// Either later state sends its own rating event, slides the level-complete table to y 0
		// over 1 s and shrinks the rating table to nothing over 0.5 s.
		case YESCLICKED:
			GameObject GO = GameObject.FindGameObjectWithTag("LevelCompletedTable");
			scr_Analytics.sendRatingTable("Enjoyed, no rating");
			scr_Juiciness juiciness = GO.GetComponent<scr_Juiciness>();
			juiciness.addAnimation(scr_Juiciness.TRANSLATEY, scr_Juiciness.OUTBACKCUBIC, GO.transform.position.y, 0.0f, 1.0f);
			scr_Juiciness juiciness2 = RatingTable.GetComponent<scr_Juiciness>();
			juiciness2.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 0.5f);
			break;
		case NOCLICKED:
			GameObject GO2 = GameObject.FindGameObjectWithTag("LevelCompletedTable");
			scr_Analytics.sendRatingTable("Not enjoyed, no feedback");
			scr_Juiciness juiciness3 = GO2.GetComponent<scr_Juiciness>();
			juiciness3.addAnimation(scr_Juiciness.TRANSLATEY, scr_Juiciness.OUTBACKCUBIC, GO2.transform.position.y, 0.0f, 1.0f);
			scr_Juiciness juiciness4 = RatingTable.GetComponent<scr_Juiciness>();
			juiciness4.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 0.5f);
			break;
		}
	}

	public void changeState(int state){
		this.state = state;
	}

}
