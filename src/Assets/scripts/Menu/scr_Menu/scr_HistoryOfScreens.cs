/*
 * Turns the Escape key into a back action. Start classifies the loaded scene by name, and the
 * first press goes from a level to levelSelect, from levelSelect to menu, or quits from menu.
 * Loading goes through the scr_LoadLevel component on the object tagged Load, with a colour code
 * taken from the current scene.
 */
using UnityEngine;

public class scr_HistoryOfScreens : MonoBehaviour 
{
    /// <summary>
    /// A scene that matches no name keeps screen at its default of 0, which equals MENU, so Escape
    /// quits there.
    /// </summary>
    int MENU = 0;
    int screen;
    bool pressed;
    int LEVELSELECT = 1;
    int LEVEL = 2;


	void Start () 
    {
        pressed = false;

        if (Application.loadedLevelName.Substring(0, 4).Equals("sc_W"))
        {
            screen = LEVEL;
        }
        else if (Application.loadedLevelName.Equals("levelSelect"))
        {
            screen = LEVELSELECT;
        }
        else if (Application.loadedLevelName.Equals("menu"))
        {
            screen = MENU;
        }
	}
	
	
	void Update () 
    {
        // GetKey is true on every frame the key is held. pressed is never cleared, so only one
        // transition starts per scene load.
        if(Input.GetKey(KeyCode.Escape) && !pressed)
        {
            pressed = true;

            if (screen == LEVEL)
            {
                GameObject.FindGameObjectWithTag("Load").GetComponent<scr_LoadLevel>().goToLevel("levelSelect", getTransitionColor());
            }
            else if (screen == LEVELSELECT)
            {
                GameObject.FindGameObjectWithTag("Load").GetComponent<scr_LoadLevel>().goToLevel("menu", getTransitionColor());
            }
            else if (screen == MENU)
            {
                Application.Quit();
            }
        }
	}

    int getTransitionColor()
    {
        if(Application.loadedLevelName.Substring(0, 4).Equals("sc_W"))
        {
            return GameObject.FindGameObjectWithTag("Background").GetComponent<scr_ColorSetter>().getColor();
        }
        else if(Application.loadedLevelName.Equals("levelSelect"))
        {
            return getLevelSelectTransitionColor();
        }
        else 
        {
            return -1;
        }    
	}

    int getLevelSelectTransitionColor()
    {
        string selectedColor = GameObject.FindGameObjectWithTag("SwipeControler").GetComponent<scr_Swipe>().getSelectedColor();

        return translateColorStringToInt(selectedColor);
    }

    /// <summary>
    /// Unknown or differently cased colour names return -1. getTransitionColor also returns -1 for
    /// scenes other than levels and levelSelect.
    /// </summary>
    int translateColorStringToInt(string color)
    {
        if (color.Equals("Red"))
        {
            return (int)scr_ColorSetter.colorNumber.REDBACKGROUND;
        }
        else if (color.Equals("Blue"))
        {
            return (int)scr_ColorSetter.colorNumber.BLUEBACKGROUND;
        }
        else if (color.Equals("Green"))
        {
            return (int)scr_ColorSetter.colorNumber.GREENBACKGROUND;
        }
        else if (color.Equals("Yellow"))
        {
            return (int)scr_ColorSetter.colorNumber.YELLOWBACKGROUND;
        }
        else if (color.Equals("Orange"))
        {
            return (int)scr_ColorSetter.colorNumber.ORANGEBACKGROUND;
        }

        return -1;

    }
}
