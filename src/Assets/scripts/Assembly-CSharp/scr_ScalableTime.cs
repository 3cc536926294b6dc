using UnityEngine;

/**
 * Play time since the level started. The total is kept across scenes,
 * it is restarted before a level loads and read in the next scene.
 */
public class scr_ScalableTime : MonoBehaviour
{
	private static float totalTime = 0;
	private bool playTimeEnabled = true;

	void Update()
	{
		if (playTimeEnabled)
		{
			totalTime += Time.deltaTime;
		}
	}

	public float getTotalTimeFromLevelStart()
	{
		return totalTime;
	}

	public void restartTime()
	{
		totalTime = 0;
	}

	public void setPlayTimeEnabled(bool enabled)
	{
		playTimeEnabled = enabled;
	}
}
