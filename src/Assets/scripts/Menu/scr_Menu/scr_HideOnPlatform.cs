/*
 * Hides its object at start depending on the running platform: the android setting hides it on
 * Android, and the web setting hides it everywhere else.
 */
using UnityEngine;

public class scr_HideOnPlatform : MonoBehaviour 
{
    public Platforms platform;
    public enum Platforms {android, web};

	// Use this for initialization
	void Start () 
    {
        if(platform.Equals(Platforms.android))
        {
            if(Application.platform.Equals(RuntimePlatform.Android))
                gameObject.SetActive(false);
        }

        if(platform.Equals(Platforms.web))
        {
            if(!Application.platform.Equals(RuntimePlatform.Android))
                gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
