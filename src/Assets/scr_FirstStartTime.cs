using UnityEngine;

/**
 * Script that saves first time of user starting the application
 */
public class scr_FirstStartTime : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetString("FirstStartTime", string.Empty).Equals(string.Empty))
        {
            // Local time in the current culture's format; written only while no value is stored.
            string now = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("FirstStartTime", now);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
