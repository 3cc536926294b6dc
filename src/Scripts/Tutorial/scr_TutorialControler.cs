/*
 * Runs the first-level tutorial. On start it unlocks the first three world-one levels in the save
 * while level one is still LOCKED. It hides the hand, both operators, itself and the three speech
 * bubbles if level one is already COMPLETED. While it runs, it hides the hand, operators and
 * itself once a level-completed table object appears.
 */
using UnityEngine;

public class scr_TutorialControler : MonoBehaviour {
    public GameObject hand;
    public GameObject operatorOne;
    public GameObject operatorTwo;
    public GameObject tutorialBubleLeft;
    public GameObject tutorialBubleCenter;
    public GameObject tutorialBubleRight;

    void Start () {
	    scr_SaveLoadLevels saveLoad = new scr_SaveLoadLevels();
	    saveBeforeFirstLevelSelectMenu(saveLoad);
	
	    if (saveLoad.getPlatformSaveSystem().getState("sc_W1Lvl01") == scr_SaveLoadLevels.COMPLETED) {
		    hand.SetActive(false);
		    operatorOne.SetActive(false);
		    operatorTwo.SetActive(false);
		    gameObject.SetActive(false);
            tutorialBubleLeft.SetActive(false);
            tutorialBubleCenter.SetActive(false);
            tutorialBubleRight.SetActive(false);
	    }
    }
    
    void Update () {
	    // The "(Clone)" suffix is what Unity gives instantiated copies, so this matches a table
	    // spawned at runtime; the bubbles are left untouched here.
	    if (GameObject.Find("obj_LevelCompletedTable(Clone)") != null) {
		    hand.SetActive(false);
		    operatorOne.SetActive(false);
		    operatorTwo.SetActive(false);
		    gameObject.SetActive(false);
	    }
    }

    private void saveBeforeFirstLevelSelectMenu(scr_SaveLoadLevels saveLoad) {
	    // Only while level one is LOCKED; levels one to three are unlocked together and written in
	    // one save.
	    if (saveLoad.getPlatformSaveSystem().getState("sc_W1Lvl01") == scr_SaveLoadLevels.LOCKED) {
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl01", scr_SaveLoadLevels.UNLOCKED);
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl02", scr_SaveLoadLevels.UNLOCKED);
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl03", scr_SaveLoadLevels.UNLOCKED);
		    saveLoad.getPlatformSaveSystem().Save();
	    }
    }
}
