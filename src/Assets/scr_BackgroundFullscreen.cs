/*
 * Stretches this sprite to cover the camera view at start and again whenever the screen size is
 * reported as changed.
 */
using UnityEngine;

public class scr_BackgroundFullscreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        setFullScreen();
    }

    // Update is called once per frame
    void Update()
    {
        if (ScreenResizeDetector.screenResized())
        {
            setFullScreen();
        }
    }

    void setFullScreen()
    {
        Vector2 screenBounds = new Vector2(Screen.width, Screen.height);
        // The screen's top-right corner in world units equals half the view's width and height
        // when the camera is centred on the origin, hence the doubling below.
        screenBounds = Camera.main.ScreenToWorldPoint(screenBounds);

        float scaleX = screenBounds.x / GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        float scaleY = screenBounds.y / GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        transform.localScale = new Vector3(scaleX * 2, scaleY * 2, 1);
    }
}
