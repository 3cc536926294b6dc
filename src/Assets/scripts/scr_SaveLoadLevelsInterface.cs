/*
 * Contract for persisting level progress: an integer state per level name, a count of completed
 * levels, and two lists of levels whose completed or unlocked notice has been shown, with index
 * lookups into each list.
 */
using UnityEngine;

public interface scr_SaveLoadLevelsInterface {

	void Save();
	void addNewState(string level, int state);
	void addCompletedShowed(string level);
	int indexOfCompletedShowed (string level);
	void removeFromCompletedShowed(string level);
	void addUnlockedShowed(string level);
	int indexOfUnlockedShowed (string level);
	void removeFromUnlockedShowed(string level);
	int getState(string level);
	int getNumberOfCompletedLevels();

}
