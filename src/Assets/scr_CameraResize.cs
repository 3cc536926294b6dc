using UnityEngine;

/**
 * Resizing camera based on real width and height of the screen
 */
public class scr_CameraResize : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        resize();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void resize()
    {
        float width = Screen.width;
        width = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(width, 0, 0)).x;

        float minimalWidth = 23.7082f;
        // Only ever grows the view: e.g. a right edge at 20 gives 1.185 and scales
        // orthographicSize by that; wider screens keep it unchanged.
        float difference = minimalWidth / width;

        if (difference > 1)
        {
            GetComponent<Camera>().orthographicSize *= difference;
        }
    }
}
