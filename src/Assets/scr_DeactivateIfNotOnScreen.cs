/*
 * Switches this object's collider, several of its scripts and its audio sources off while it lies
 * horizontally outside the main camera view, and back on when it returns. Start caches the
 * components once, and Update flips them only when visibility changes, as tracked in isActive, so
 * the enabled flags are not rewritten every frame.
 */
using UnityEngine;

/**
 * This script deactivates all MonoBehavior components, when the sprite is not on the screen.
 * This means, that it doesn't react to touches and color changes, when it's not in the frame
 */
public class scr_DeactivateIfNotOnScreen : MonoBehaviour
{
    bool isActive = true;
    public bool spriteRenderer;
    Camera mainCamera;
    Transform cameraTransform;
    float bounds;
    BoxCollider2D boxCollider2D;
    scr_LevelSelectButton scr_LevelSelectButton;
    scr_ColorSetter scr_ColorSetter;
    scr_LevelSelector scr_LevelSelector;
    scr_Juiciness scr_Juiciness;
    AudioSource[] AudioSources;
    // Use this for initialization
    void Start()
    {
        mainCamera = Camera.main;
        cameraTransform = mainCamera.transform;
        // Doubling the renderer's half-width gives a margin of one full sprite width on each side;
        // without a Renderer the margin is 0.
        bounds = getBounds() * 2;
        boxCollider2D = GetComponent<BoxCollider2D>();
        scr_LevelSelectButton = GetComponent<scr_LevelSelectButton>();
        scr_ColorSetter = GetComponent<scr_ColorSetter>();
        scr_LevelSelector = GetComponent<scr_LevelSelector>();
        scr_Juiciness = GetComponent<scr_Juiciness>();
        // GetComponents returns an empty array when there are no audio sources, so the loop in
        // setActiveToMonoBehaviorComponents needs no null check.
        AudioSources = GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isOnScreen())
        {
            if (!isActive)
            {
                isActive = !isActive;
                setActiveToMonoBehaviorComponents(true);
            }
        }
        else
        {
            if (isActive)
            {
                isActive = !isActive;
                setActiveToMonoBehaviorComponents(false);
            }
        }
    }

    /// <summary>
    /// Only the x axis is tested. Example: a camera at x 10 with a half-width of 12 and a margin of
    /// 2 counts the object as visible for x from -4 to 24.
    /// </summary>
    bool isOnScreen()
    {
        float screenWidth = Screen.width;
        Vector3 pos = cameraTransform.position;
        float halfWidthOfCamera = mainCamera.ScreenToWorldPoint(new Vector3(screenWidth, 0, 0)).x - pos.x;

        if ((pos.x + halfWidthOfCamera) + bounds < transform.position.x || (pos.x - halfWidthOfCamera) - bounds > transform.position.x)
        {
            return false;
        }

        return true;
    }

    float getBounds()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null)
        {
            return renderer.bounds.extents.x;
        }
        return 0;
    }

    void setActiveToMonoBehaviorComponents(bool state)
    {
        if (boxCollider2D != null)
        {
            boxCollider2D.enabled = state;
        }
        if (scr_LevelSelectButton != null)
        {
            scr_LevelSelectButton.enabled = state;
        }
        if (scr_ColorSetter != null)
        {
            scr_ColorSetter.enabled = state;
        }
        if (scr_LevelSelector != null)
        {
            scr_LevelSelector.enabled = state;
        }
        if (scr_Juiciness != null)
        {
            scr_Juiciness.enabled = state;
        }
        foreach(AudioSource audioSource in AudioSources)
        {
            audioSource.enabled = state;
        }
    }
}
