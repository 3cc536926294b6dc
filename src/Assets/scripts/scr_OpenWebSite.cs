/*
 * Opens the configured URL whenever scr_DetectClick reports a click on this object.
 */
using UnityEngine;

public class scr_OpenWebSite : MonoBehaviour {
	private scr_DetectClick clickDetector;
	public string url;
	
	void Start () 
	{
		clickDetector = new scr_DetectClick (gameObject, true);
	}

	void Update () 
	{
		if (clickDetector.clickDetected ()) {
			Application.OpenURL(url);
		}
	}
}
