/*
 * Sets the background colour from which page the swiper is on. The menu scene uses red first and
 * blue second; every other scene swaps those two, and the last three colours are the same. Each
 * page is one screen wide, which is 2w in world units, where w is the x of the right screen edge.
 * The colour changes as the swiper's x passes -w, -3w, -5w and -7w, that is, halfway between
 * pages.
 */
using UnityEngine;

public class scr_MenuColorChange : MonoBehaviour {
	public GameObject swiper;
	private scr_ColorSetter.colorNumber firstColor;
	private scr_ColorSetter.colorNumber secondColor;
	private scr_ColorSetter.colorNumber thirdColor;
	private scr_ColorSetter.colorNumber fourthColor;
	private scr_ColorSetter.colorNumber fifthColor;

	void Start () 
	{
		if (Application.loadedLevelName.Equals("menu")) {
			firstColor = scr_ColorSetter.colorNumber.REDBACKGROUND;
			secondColor = scr_ColorSetter.colorNumber.BLUEBACKGROUND;
			thirdColor = scr_ColorSetter.colorNumber.GREENBACKGROUND;
			fourthColor = scr_ColorSetter.colorNumber.YELLOWBACKGROUND;
			fifthColor = scr_ColorSetter.colorNumber.ORANGEBACKGROUND;
		} else {
			firstColor = scr_ColorSetter.colorNumber.BLUEBACKGROUND;
			secondColor = scr_ColorSetter.colorNumber.REDBACKGROUND;
			thirdColor = scr_ColorSetter.colorNumber.GREENBACKGROUND;
			fourthColor = scr_ColorSetter.colorNumber.YELLOWBACKGROUND;
			fifthColor = scr_ColorSetter.colorNumber.ORANGEBACKGROUND;		
		}
	}
	
	void Update () 
	{
		Vector2 widthScreen = new Vector2 (Screen.width, 0);
		widthScreen = Camera.main.ScreenToWorldPoint (widthScreen);
		float position = swiper.GetComponent<Transform>().position.x;
		// For example, with w = 5 and the swiper at -12, x lies between -15 and -5, so the second
		// colour is used. Only one band matches for any x.
		if (position > -(widthScreen.x*2 / 2)) {
			GetComponent<scr_ColorSetter>().setColor(firstColor);
		}
		if (position <= -(widthScreen.x*2 / 2) && position > -(widthScreen.x*2 / 2)*3) {
			GetComponent<scr_ColorSetter>().setColor(secondColor);
		}
		if (position <= -(widthScreen.x*2 / 2)*3 && position > -(widthScreen.x*2 / 2)*5) {
			GetComponent<scr_ColorSetter>().setColor(thirdColor);
		}
		if (position <= -(widthScreen.x*2 / 2)*5 && position > -(widthScreen.x*2 / 2)*7) {
			GetComponent<scr_ColorSetter>().setColor(fourthColor);
		}
		if (position <= -(widthScreen.x*2 / 2)*7) {
			GetComponent<scr_ColorSetter>().setColor(fifthColor);
		}
	}
}
