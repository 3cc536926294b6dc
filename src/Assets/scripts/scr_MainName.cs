/*
 * Zooms the title in from scale 0 to 1 over one second. It then sets a vertical vibrate idle
 * animation and a rotate idle animation.
 */
using UnityEngine;

public class scr_MainName : MonoBehaviour {

	void Start () 
	{
		GetComponent<scr_Juiciness>().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0f, 1f, 1f);
		GetComponent<scr_Juiciness>().setIdleAnimation (scr_Juiciness.VERTICALVIBRATEIDLE, 0.5f, 1f);
		GetComponent<scr_Juiciness>().setIdleAnimation (scr_Juiciness.ROTATEIDLE, 0.01f, 0.6f);
	}
	
	void Update () 
	{
	
	}
	
	void FixedUpdate () 
	{
	}
}
