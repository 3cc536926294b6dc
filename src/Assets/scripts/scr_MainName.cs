using UnityEngine;

public class scr_MainName : MonoBehaviour {

	void Start () 
	{
		GetComponent<scr_Juiciness>().addAnimation(3, 2, 0f, 1f, 1f);
		GetComponent<scr_Juiciness>().setIdleAnimation (2, 0.5f, 1f);
		GetComponent<scr_Juiciness>().setIdleAnimation (0, 0.01f, 0.6f);
	}
	
	void Update () 
	{
	
	}
	
	void FixedUpdate () 
	{
	}
}
