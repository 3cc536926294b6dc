/*
 * Each frame, moves a marker horizontally in proportion to the swiper's position and tints it by
 * the band it lands in. In world units, w is the x of the right screen edge. A swiper x of 0 puts
 * the marker at -6, and a swiper x of -8w puts it at +6. For example, with the swiper at -4w the
 * multiplicator is -0.5, the marker sits at x 0, and it turns YELLOW. The bands are 3 units wide,
 * centred on -6, -3, 0, 3 and 6. At a shared boundary such as -1.5, the earlier branch (GREEN)
 * wins.
 */
using UnityEngine;

public class scr_LevelSelectPositionerColor : MonoBehaviour {

	public GameObject swiper;
	private scr_ColorSetter colorSetter;
	
	void Start () 
	{
		colorSetter = GetComponent<scr_ColorSetter>();
	}
	
	void Update () 
	{
		Vector2 widthScreen = new Vector2 (Screen.width, 0);
		widthScreen = Camera.main.ScreenToWorldPoint (widthScreen);
		float multiplicator = swiper.GetComponent<Transform>().position.x / (widthScreen.x * 2 * 4);
		float position = 12 * -multiplicator;
		transform.position = new Vector3 (position-6, transform.position.y, transform.position.z);

		if (transform.position.x < -4.5f) {
			colorSetter.setColor (scr_ColorSetter.colorNumber.ORANGE);
		} 
		else if (transform.position.x >= -4.5f && transform.position.x <= -1.5f) {
			colorSetter.setColor (scr_ColorSetter.colorNumber.GREEN);
		}
		else if (transform.position.x >= -1.5f && transform.position.x <= 1.5f) {
			colorSetter.setColor (scr_ColorSetter.colorNumber.YELLOW);
		}
		else if (transform.position.x >= 1.5f && transform.position.x <= 4.5f) {
			colorSetter.setColor (scr_ColorSetter.colorNumber.BLUE);
		}
		else if (transform.position.x > 4.5f) {
			colorSetter.setColor (scr_ColorSetter.colorNumber.MODULOGREEN);
		}
	}
}
