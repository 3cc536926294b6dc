/*
 * Opens the pause table only when none tagged PauseTable exists: it spawns one at z -50, tints it
 * and its Shadow-tagged children and grandchildren, disables this button, stops play time, freezes
 * operator moves and shows the level number. scr_ResumeLevelButton undoes these steps.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class scr_PauseButton : Button 
{

	private scr_DetectClick clickDetector;
	
	public GameObject pauseTable;
	public scr_ColorSetter.colorNumber color;


	public scr_PauseButton(){

	}

	
	public override void Start () 
	{
		
		base.Start ();
	}


	public override void clickAction(){
		
		if(GameObject.FindWithTag("PauseTable") == null){
			
			GameObject instantiatedPauseTable = Instantiate(pauseTable, new Vector3(0.0f, 0.0f, -50.0f), Quaternion.identity) as GameObject;
			instantiatedPauseTable.GetComponent<scr_ColorSetter>().setColor(color);
			// Shadows are tinted only one and two levels below the table's root.
			foreach(Transform child in instantiatedPauseTable.transform){
				if(child.tag.Equals("Shadow")){
					child.GetComponent<scr_ColorSetter>().setColor(color);
				}else{
					foreach(Transform child2 in child.transform){
						if(child2.tag.Equals("Shadow")){
							child2.GetComponent<scr_ColorSetter>().setColor(color);
						}
					}
				}
			}
			disallowPause();

			Camera.main.GetComponent<scr_ScalableTime>().setPlayTimeEnabled(false);
			GameObject.Find("obj_LevelControler").GetComponent<scr_OperatorMultitouch>().disallowOperatorsMoves();
			GameObject.Find("obj_LevelNumber").GetComponent<scr_LevelNumber>().show();

		}
	}

	/// <summary>
	/// Called by the resume button to make pausing possible again.
	/// </summary>
	public void allowPause(){
		isClickable = true;
	}


	public void disallowPause(){
		isClickable = false;
	}
	
}
