/*
 * Level state codes (0 locked, 1 unlocked, 2 completed) plus a save backend; each new instance
 * creates the Android implementation.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class scr_SaveLoadLevels
{
	public const int LOCKED = 0;
	public const int UNLOCKED = 1;
	public const int COMPLETED = 2;

	private scr_SaveLoadLevelsInterface platformSaveSystem;
	
	public scr_SaveLoadLevels()
	{
		platformSaveSystem = new scr_SaveLoadLevelsAndroid();
	}
	
	public scr_SaveLoadLevelsInterface getPlatformSaveSystem()
	{
		return platformSaveSystem;
	}
	
}
