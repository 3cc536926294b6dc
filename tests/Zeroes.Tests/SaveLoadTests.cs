using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	[Fact]
	public void ProgressStoredThroughSaveLoadLevelsIsReadBackByANewInstance()
	{
		Game.Start();
		scr_SaveLoadLevelsInterface saved = new scr_SaveLoadLevels().getPlatformSaveSystem();
		saved.addNewState("sc_W1Lvl01", scr_SaveLoadLevels.COMPLETED);
		saved.addNewState("sc_W1Lvl02", scr_SaveLoadLevels.UNLOCKED);
		saved.addUnlockedShowed("sc_W1Lvl02");
		saved.Save();

		scr_SaveLoadLevelsInterface loaded = new scr_SaveLoadLevels().getPlatformSaveSystem();
		Assert.Equal(scr_SaveLoadLevels.COMPLETED, loaded.getState("sc_W1Lvl01"));
		Assert.Equal(scr_SaveLoadLevels.UNLOCKED, loaded.getState("sc_W1Lvl02"));
		Assert.Equal(scr_SaveLoadLevels.LOCKED, loaded.getState("sc_W1Lvl03"));
		Assert.Equal(1, loaded.getNumberOfCompletedLevels());
		Assert.Equal(0, loaded.indexOfUnlockedShowed("sc_W1Lvl02"));
	}
}
