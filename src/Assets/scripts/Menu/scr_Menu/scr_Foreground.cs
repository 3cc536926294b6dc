/*
 * Plays the level-start fade of the foreground and its text, and turns touch input back on once
 * that fade is over. When hideOnLevelStart is set and StaticVariables.showForegrond is true, Start
 * tints the foreground and its text shadow with the saved ForegroundColor and queues the fades.
 * When the flag is false, the object is switched off instead and the flag is set back to true for
 * the next load.
 */
using UnityEngine;

public class scr_Foreground : MonoBehaviour 
{
    public GameObject foreground;
    public GameObject text;
    public GameObject textShadow;
    bool touchChanged = false;
    public bool hideOnLevelStart;
    scr_Juiciness juiciness;

	// Use this for initialization
	void Start () 
    {
        juiciness = foreground.GetComponent<scr_Juiciness>();

        if (hideOnLevelStart && StaticVariables.showForegrond)
        {
            foreground.GetComponent<scr_ColorSetter>().setColor(PlayerPrefs.GetInt("ForegroundColor"));
            textShadow.GetComponent<scr_ColorSetter>().setColor(PlayerPrefs.GetInt("ForegroundColor"));

            // The foreground waits 0.7 s before its 1 s fade, but the text and shadow fades are
            // queued with no wait. The text is therefore gone about 0.7 s before the foreground.
            juiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 0.7f);
            juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);

            scr_Juiciness textJuiciness = text.GetComponent<scr_Juiciness>();
            textJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);

            scr_Juiciness textShadowJuiciness = textShadow.GetComponent<scr_Juiciness>();
            textShadowJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
        }
          
        if(!StaticVariables.showForegrond && hideOnLevelStart)
        {
            StaticVariables.showForegrond = true;
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(!touchChanged && hideOnLevelStart && !StaticVariables.touchInputEnabled && juiciness.isFinished())
        { 
            StaticVariables.touchInputEnabled = true;
            touchChanged = true;            
        }   
	}

    public void show()
    {
        juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0.0f, 1.0f, 1.0f);
    }

    public bool isFinished()
    {
        return juiciness.isFinished();
    }
}
