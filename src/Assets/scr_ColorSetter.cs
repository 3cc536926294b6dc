/*
 * Maps a named palette entry to fixed RGBA bytes and applies it to this object's sprite or text
 * material. The color is applied in Start and again whenever setColor or resetColor runs, so
 * changing the public field alone has no visible effect until one of them is called.
 */
using UnityEngine;

/**
 * This script sets the color for whatever object that have a sprite renderer component.
 */
public class scr_ColorSetter : MonoBehaviour
{
    /// <summary>
    /// The numeric values follow declaration order from 0 to 14, which the int overloads of
    /// setColor and getColor rely on; reordering entries changes what a stored number means.
    /// </summary>
    public enum colorNumber
    {
        WHITE = 0,
        BLUEBACKGROUND,
        ORANGE,
        REDBACKGROUND,
        GREEN,
        GREENBACKGROUND,
        YELLOW,
        GREY,
        WHITETRANSPARENT,
        DARKGREEN,
        TRANSPARENT,
        YELLOWBACKGROUND,
        BLUE,
        ORANGEBACKGROUND,
        MODULOGREEN
    }
    public colorNumber color;

    // Use this for initialization
    void Start()
    {
        chooseColor();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /**
     * Resets color. For example when some value was changed.
     */
    public void resetColor()
    {
        chooseColor();
    }

    /// <summary>
    /// The int is cast without a range check; a number outside 0 to 14 matches no case in
    /// chooseColor, so the previous color stays on screen.
    /// </summary>
    public void setColor(int color)
    {
        this.color = (colorNumber)color;
        chooseColor();
    }

    public void setColor(colorNumber color)
    {
        this.color = color;
        chooseColor();
    }

    public int getColor()
    {
        return (int)color;
    }
    private void chooseColor()
    {
        switch (color)
        {
            case colorNumber.WHITE:
                applyColor(255, 255, 255, 255);
                break;
            case colorNumber.BLUEBACKGROUND:
                applyColor(118, 197, 217, 255);
                break;
            case colorNumber.ORANGE:
                applyColor(255, 124, 38, 255);
                break;
            case colorNumber.REDBACKGROUND:
                applyColor(234, 102, 89, 255);
                break;
            case colorNumber.GREEN:
                applyColor(77, 211, 134, 255);
                break;
            case colorNumber.GREENBACKGROUND:
                applyColor(46, 204, 113, 255);
                break;
            case colorNumber.YELLOW:
                applyColor(241, 196, 15, 255);
                break;
            case colorNumber.GREY:
                applyColor(153, 153, 153, 255);
                break;
            // Alpha 125 here and 50 for TRANSPARENT give partly see-through variants of white.
            case colorNumber.WHITETRANSPARENT:
                applyColor(255, 255, 255, 125);
                break;
            case colorNumber.DARKGREEN:
                applyColor(39, 174, 96, 255);
                break;
            case colorNumber.TRANSPARENT:
                applyColor(255, 255, 255, 50);
                break;
            case colorNumber.YELLOWBACKGROUND:
                applyColor(238, 219, 74, 255);
                break;
            case colorNumber.BLUE:
                applyColor(14, 150, 246, 255);
                break;
            case colorNumber.ORANGEBACKGROUND:
                applyColor(255, 170, 46, 255);
                break;
            case colorNumber.MODULOGREEN:
                applyColor(73, 198, 41, 255);
                break;
        }
    }

    /// <summary>
    /// Either a SpriteRenderer or a TextMesh may be absent, and an object having both gets the
    /// color on each. Reading the material property gives the renderer its own material instance,
    /// so the change touches only this object.
    /// </summary>
    void applyColor(byte r, byte g, byte b, byte a)
    {
        SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        TextMesh textMesh = this.gameObject.GetComponent<TextMesh>();
        if (spriteRenderer != null)
        {
            spriteRenderer.material.color = new Color32(r, g, b, a);
        }

        if (textMesh != null)
        {
            textMesh.GetComponent<Renderer>().material.color = new Color32(r, g, b, a);
        }
    }
}
