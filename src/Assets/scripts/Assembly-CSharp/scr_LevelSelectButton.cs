/*
 * Level tile that labels itself from the text field and, on click, restarts the level timer and
 * loads levelName with a transition colour chosen by its swipe section.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class scr_LevelSelectButton : Button 
{
	public string text, levelName;
	public GameObject SwipeControlerLogic;
	
	private scr_DetectClick clickDetector;
	private scr_LoadLevel load;
	
	
	public scr_LevelSelectButton(){}
	

	public override void Start () {
		
		base.Start ();
		
		load = GameObject.FindGameObjectWithTag ("Load").GetComponent<scr_LoadLevel> ();
		
		// Only direct children named exactly "Text" get the label.
		foreach (Transform child in transform) {
			if(child.name == "Text"){
				child.GetComponent<TextMesh>().text = text;
			}	
		}
		
	}

	public void setIsClickable(bool value){
		isClickable = value;
	}
	
	public override void clickAction(){
		Vibration.VibrateIfOn (30);
		
		Camera.main.GetComponent<scr_ScalableTime> ().restartTime ();
		load.goToLevel (levelName, getLevelTransitionColor());
	}

	/// <summary>
	/// Section positions 0 to 4 map to blue, red, green, yellow and orange; any other position
	/// gives -1.
	/// </summary>
	private int getLevelTransitionColor(){
		int position = GetComponentInParent<scr_SwipeSectionPosition> ().getPosition ();
		switch (position) {
		case 0:
			return (int)scr_ColorSetter.colorNumber.BLUEBACKGROUND;
		case 1:
			return (int)scr_ColorSetter.colorNumber.REDBACKGROUND;
		case 2:
			return (int)scr_ColorSetter.colorNumber.GREENBACKGROUND;
		case 3:
			return (int)scr_ColorSetter.colorNumber.YELLOWBACKGROUND;
		case 4:
			return (int)scr_ColorSetter.colorNumber.ORANGEBACKGROUND;
		default:
			return -1;
		}

	}
}
