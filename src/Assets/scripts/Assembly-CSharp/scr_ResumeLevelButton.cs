/*
 * Undoes what scr_PauseButton did on pause: re-enables operator moves, the pause button and play
 * time, hides the level number and animates the pause table away.
 */
using UnityEngine;


public class scr_ResumeLevelButton : Button
{

	public scr_ResumeLevelButton (){}


	public override void Start () {
		
		base.Start ();
	}


	public override void clickAction(){
		
		GameObject.Find ("obj_LevelControler").GetComponent<scr_OperatorMultitouch>().allowOperatorsMoves();
		GameObject.Find ("obj_Pause").GetComponent<scr_PauseButton> ().allowPause ();
		Camera.main.GetComponent<scr_ScalableTime> ().setPlayTimeEnabled (true);
		GameObject.Find ("obj_LevelNumber").GetComponent<scr_LevelNumber> ().hide ();
		transform.GetComponentInParent<scr_PauseTable> ().animateOnHide ();
	}
}
