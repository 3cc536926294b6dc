using UnityEngine;

/**
 * This script is responsible for the touch detection of buttons and whatever.
 * It's way better than the initial unity implementations, 
 * because it ignores touches, when they are not on button, but when they slide from the button.
 * User can move his finger as much as the magnitude is not larger than MAXMAGNITUDE,
 * which is 20 by default.
 */
public class scr_DetectClick
{

    bool touched = false;
    /// <summary>
    /// touchID sentinels: -1 means nothing is held, -2 marks a mouse press so it is kept apart from
    /// finger ids.
    /// </summary>
    const int TOUCH_END = -1;
    const int CLICK_ID = -2;
    int touchID = TOUCH_END;
    /// <summary>
    /// Screen pixels the pointer may drift from the press position before the press is dropped.
    /// </summary>
    int MAXMAGNITUDE = 20;

    GameObject gameObject;
    bool clickDetection;
    bool clickOn;

    Vector2 clickPosition;

    /**
     * Constructor of the class.
     * @var gameObject - gameobject that contains the BoxCollider component
     * to detect, if the touch is on the object
     * @var clickOn - if true, it detects clicks on the object,
     * otherwise detects clicks not on the object 
     * (like on the background, if user clicked to close the window)
     */
    public scr_DetectClick(GameObject gameObject, bool clickOn)
    {
        this.gameObject = gameObject;
        this.clickOn = clickOn;
    }

    /**
     * Returns state of clickDetection.
     * This method checks states of TouchCount and if a platform is a mobile one, or it is pc.
     */
    public bool clickDetected()
    {
        // Input is read only inside this call, so it must be polled every frame for presses and
        // releases to be seen.
        if (StaticVariables.touchInputEnabled)
        {

            // Only Android reads touches; every other platform uses the left mouse button.
            if (Application.platform.Equals(RuntimePlatform.Android))
            {
                touchInput();
            }
            else
            {
                mouseInput();
            }
            if (clickDetection)
            {
                // Latched: a completed click is reported once and then cleared.
                clickDetection = false;
                return true;
            }
            else
            {

                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool pushDownDetected()
    {
        if (StaticVariables.touchInputEnabled)
        {
            // Reflects the state left by the last clickDetected call; this method reads no input
            // itself.
            return touched;
        }
        else
        {
            return false;
        }
    }

    private void touchInput()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                touchBegan(touch);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                // Only the finger that started the press can cancel it; drifting over MAXMAGNITUDE
                // or leaving the object drops the press, so its release is not a click.
                if (touch.fingerId == touchID && ((touch.position - clickPosition).magnitude > MAXMAGNITUDE || !isTouchingObject(touch.position)))
                {
                    touched = false;
                    touchID = TOUCH_END;
                }
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                touchEnded(touch);
            }
        }
    }

    private void mouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clickBegan(Input.mousePosition);
            clickPosition = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            if ((((Vector2)Input.mousePosition) - clickPosition).magnitude > MAXMAGNITUDE || !isTouchingObject(Input.mousePosition))
            {
                touched = false;
                touchID = TOUCH_END;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            clickEnded();
        }
    }

    /**
     * Sets touch as potential click.
     */
    private void touchBegan(Touch touch)
    {
        if (isTouchingObject(touch.position))
        {
            touched = true;
            touchID = touch.fingerId;
            clickPosition = touch.position;
        }
    }

    private void clickBegan(Vector3 clickPosition)
    {
        if (isTouchingObject(clickPosition))
        {
            touched = true;
            touchID = CLICK_ID;
        }
    }

    /**
     * Checks is the touch on the object.
     */
    private bool isTouchingObject(Vector3 touchPosition)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(touchPosition);
        Vector2 touchPos = new Vector2(pos.x, pos.y);

        if (clickIf(touchPos))
        {
            return true;
        }

        return false;
    }

    private void touchEnded(Touch touch)
    {
        if (touched)
        {
            if (touchID == touch.fingerId)
            {
                touched = false;
                touchID = TOUCH_END;
                clickDetection = true;
            }
        }
    }

    private void clickEnded()
    {
        if (touched)
        {
            if (touchID == CLICK_ID)
            {
                touched = false;
                touchID = TOUCH_END;
                clickDetection = true;
            }
        }
    }

    /**
     * Detects click on the specified gameobject.
     * if clickOn is true, it checks if we clicked on the object
     * otherwise, it checks, if we clicked not on it.
     */
    private bool clickIf(Vector2 touchPos)
    {
        if (clickOn)
        {
            // OverlapPoint returns a single collider; if it belongs to another object at that
            // point, this counts as a miss.
            if (Physics2D.OverlapPoint(touchPos) != null)
            {
                if (gameObject == Physics2D.OverlapPoint(touchPos).gameObject)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            // Outside mode needs a BoxCollider2D on the object; then a point on nothing or on
            // another collider counts as a click.
            if (gameObject.GetComponent<BoxCollider2D>() != null)
            {
                if (Physics2D.OverlapPoint(touchPos) == null
                || gameObject != Physics2D.OverlapPoint(touchPos).gameObject)
                {
                    return true;
                }
            }

        }
        return false;
    }
}
