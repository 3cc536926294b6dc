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
	
	    if (saveLoad.getPlatformSaveSystem().getState("sc_W1Lvl01") == 2) {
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
	    if (GameObject.Find("obj_LevelCompletedTable(Clone)") != null) {
		    hand.SetActive(false);
		    operatorOne.SetActive(false);
		    operatorTwo.SetActive(false);
		    gameObject.SetActive(false);
	    }
    }

    private void saveBeforeFirstLevelSelectMenu(scr_SaveLoadLevels saveLoad) {
	    if (saveLoad.getPlatformSaveSystem().getState("sc_W1Lvl01") == 0) {
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl01", 1);
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl02", 1);
		    saveLoad.getPlatformSaveSystem().addNewState("sc_W1Lvl03", 1);
		    saveLoad.getPlatformSaveSystem().Save();
	    }
    }
}
