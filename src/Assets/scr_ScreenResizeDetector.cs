/*
 * Reports, once per change, that the screen size differs from the last recorded one.
 */
using UnityEngine;

public static class ScreenResizeDetector {
    private static int width = -1;
    private static int height = -1;

    public static bool screenResized()
    {
        // The first call only records the size and returns false. The stored size is shared, so
        // after a change only the first caller sees true.
        if(width < 0 || height < 0)
        {
            width = Screen.width;
            height = Screen.height;
        }
        else
        {
            if(width != Screen.width || height != Screen.height)
            {
                Debug.Log("RESIZED");
                width = Screen.width;
                height = Screen.height;
                return true;
            }
        }
        return false;
    }
}
