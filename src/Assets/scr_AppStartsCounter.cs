using UnityEngine;

/**
 * Script that count application starts if it is started just the first time.
 */
public class scr_AppStartsCounter : MonoBehaviour
{

    /// <summary>
    /// Static, so it survives scene reloads: each run of the process counts one start, however
    /// often this scene loads.
    /// </summary>
    static bool wasStarted = false;
    // Use this for initialization
    void Start()
    {
        if (!wasStarted)
        {
            int numberOfStarts = PlayerPrefs.GetInt("numberOfStarts", 0);
            numberOfStarts++;
            PlayerPrefs.SetInt("numberOfStarts", numberOfStarts);
            wasStarted = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
