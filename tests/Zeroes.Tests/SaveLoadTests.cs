/*
 * Checks that each save form keeps level states and both showed lists across instances: one
 * instance writes and saves, a new one reads, removes entries and saves, and a third checks the
 * removals.
 */
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	/** The saved form the game uses (through scr_SaveLoadLevels), or the Windows Store text form. */
	static scr_SaveLoadLevelsInterface open(string form)
	{
		// Any string other than "binary" gets the text form.
		return form == "binary" ? new scr_SaveLoadLevels().getPlatformSaveSystem() : new scr_SaveLoadLevelsWindowsStore();
	}

	[Theory]
	[InlineData("binary")]
	[InlineData("text")]
	public void ProgressAndShowedListsAreReadBackByANewInstance(string form)
	{
		// Clears stored prefs so earlier runs cannot seed the first instance.
		PlayerPrefs.DeleteAll();
		scr_SaveLoadLevelsInterface saved = open(form);
		saved.addNewState("sc_W1Lvl01", scr_SaveLoadLevels.COMPLETED);
		saved.addNewState("sc_W1Lvl02", scr_SaveLoadLevels.UNLOCKED);
		saved.addCompletedShowed("sc_W1Lvl01");
		saved.addUnlockedShowed("sc_W1Lvl03");
		saved.addUnlockedShowed("sc_W1Lvl02");
		Assert.Equal(-1, saved.indexOfUnlockedShowed("sc_W1Lvl02"));
		saved.Save();

		scr_SaveLoadLevelsInterface loaded = open(form);
		// COMPLETED reads back as 2, UNLOCKED as 1, and a level never stored as 0.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { loaded.getState("sc_W1Lvl01"), loaded.getState("sc_W1Lvl02"), loaded.getState("sc_W1Lvl03") });
		Assert.Equal(1, loaded.getNumberOfCompletedLevels());
		Assert.Equal(0, loaded.indexOfCompletedShowed("sc_W1Lvl01"));
		// The expected order puts sc_W1Lvl02 first, though sc_W1Lvl03 was added first.
		Assert.Equal(new[] { 0, 1 }, new[] { loaded.indexOfUnlockedShowed("sc_W1Lvl02"), loaded.indexOfUnlockedShowed("sc_W1Lvl03") });
		loaded.removeFromUnlockedShowed("sc_W1Lvl02");
		loaded.removeFromCompletedShowed("sc_W1Lvl01");
		loaded.Save();

		scr_SaveLoadLevelsInterface reloaded = open(form);
		// Removed names report -1, and sc_W1Lvl03 moves to index 0.
		Assert.Equal(new[] { -1, 0, -1 }, new[] { reloaded.indexOfUnlockedShowed("sc_W1Lvl02"), reloaded.indexOfUnlockedShowed("sc_W1Lvl03"), reloaded.indexOfCompletedShowed("sc_W1Lvl01") });
	}
}
