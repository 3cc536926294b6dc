/*
 * Runs one puzzle level. Start counts the objects tagged "Dot", reads from the save system whether
 * this scene was already completed, puts every dot in a grid indexed by its position, and starts
 * the music for the scene's world. Other code reports changes through addZero and subtractZero.
 * Update compares that count with the dot count and, once they match, ends the level a single
 * time: it locks input, stops the play timer, shows the completion screen and saves progress.
 * Saving also unlocks the next locked level in the same world.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class scr_LevelControler : MonoBehaviour
{
	private int dotsNumber;
	private int zeroNumber;
	private bool finished;
	private bool wasFinishedAlready;
	private GameObject[,] dotArray;
	public AudioSource levelCompleteSound;
	public scr_ColorSetter.colorNumber color;
	public GameObject completed;
	public GameObject ratingTable;
		
	void Start () 
	{
		dotsNumber = GameObject.FindGameObjectsWithTag ("Dot").Length;
		finished = false;
		// This is read once, before any save, so finishing a level that was already completed
		// later in the session never rewrites its state.
		wasFinishedAlready = wasFinishedAlreadyMethod ();
		createDotArray ();
		playMusic ();
	}

	public GameObject getDotFromDotArray(int row, int column)
	{
		return dotArray [row, column];
	}

	private void createDotArray()
	{
		GameObject[] dots = GameObject.FindGameObjectsWithTag ("Dot");
		float[] minMax = getMaxMin (dots);
		// The dots sit on a grid 10 units apart, so each dimension is the rounded span divided by
		// 10, plus one. For example, x from 0 to 40 gives 5 entries. The first index comes from x
		// and the second from y.
		dotArray = new GameObject[(Mathf.RoundToInt(minMax[0])-Mathf.RoundToInt(minMax[1]))/10 + 1, (Mathf.RoundToInt(minMax[2])-Mathf.RoundToInt(minMax[3]))/10 + 1];
		insertDotsToArray (minMax [1], minMax[3], dots);
	}

	private float[] getMaxMin (GameObject[] dots)
	{
		float maxX = float.MinValue;
		float minX = float.MaxValue;
		float maxY = float.MinValue;
		float minY = float.MaxValue;

		for (int i = 0; i < dots.Length; i++) {
			float posX = dots[i].transform.position.x;
			float posY = dots[i].transform.position.y;
			if (maxX < posX) {
				maxX = posX;
			}
			if (minX > posX) {
				minX = posX;
			}
			if (maxY < posY) {
				maxY = posY;
			}
			if (minY > posY) {
				minY = posY;
			}
		}
		
		// The order is {maxX, minX, maxY, minY}, and createDotArray relies on that order.
		return new float[] {maxX, minX, maxY, minY};
	}

	private void insertDotsToArray (float minX, float minY, GameObject[] dots)
	{
		for (int i = 0; i < dots.Length; i++) {
			float posX = dots[i].transform.position.x;
			float posY = dots[i].transform.position.y;
			// Integer division maps each 10-unit step to one cell. For example, with minX 0, a dot
			// at x 30 goes to row 3.
			int row = (Mathf.RoundToInt(posX) - Mathf.RoundToInt(minX))/10;
			int column = (Mathf.RoundToInt(posY) - Mathf.RoundToInt(minY))/10;
			dotArray[row, column] = dots[i];
			dots[i].GetComponent<scr_Dot>().setPositionInArray(row, column);
		}
	}
	
	void Update () 
	{
		// The finished flag makes this block run only once, even though the counts stay equal on
		// later frames.
		if (zeroNumber == dotsNumber && !finished) {
			GetComponent<scr_OperatorMultitouch>().disallowOperatorsMoves();
			GameObject.FindWithTag("Pause").GetComponent<scr_PauseButton>().disallowPause();
			finished = true;
			Camera.main.GetComponent<scr_ScalableTime>().setPlayTimeEnabled(false);
			// StartCoroutine runs showCompleteTable up to its first yield at once. Its check of
			// the first level's saved state therefore still sees the state from before the save()
			// on the next line.
			StartCoroutine("showCompleteTable");
			save();
		}
	}

	private bool wasFinishedAlreadyMethod ()
	{
		scr_SaveLoadLevels saveLoad = new scr_SaveLoadLevels ();
		if (saveLoad.getPlatformSaveSystem().getState (Application.loadedLevelName) == scr_SaveLoadLevels.COMPLETED) {
			return true;
		}
		return false;
	}

	public bool getWasFinishedAlready ()
	{
		return wasFinishedAlready;
	}

	private void save ()
	{
		scr_SaveLoadLevels saveLoad = new scr_SaveLoadLevels ();
		if (!wasFinishedAlready) 
		{
			saveLoad.getPlatformSaveSystem().addNewState(Application.loadedLevelName, scr_SaveLoadLevels.COMPLETED);
			saveLoad.getPlatformSaveSystem().addCompletedShowed(Application.loadedLevelName);
			unlockNextLevel (saveLoad);
			saveLoad.getPlatformSaveSystem().Save ();
		}
	}
	
	private void unlockNextLevel (scr_SaveLoadLevels saveLoad)
	{
		// The scene name must have the form sc_W<world>Lvl<level>, because int.Parse throws
		// otherwise. For example, "sc_W2Lvl05" becomes "2Lvl05" and then {"2","05"}.
		string [] levelName = splitLevelName ();
		int worldNumber = int.Parse (levelName[0]);
		int levelNumber = int.Parse (levelName[1]) + 1;
		string nextLevelName = makeNextLevelName (worldNumber);
		string stringLevelNumber = string.Empty;
		// The search starts at the level after the current one and pads numbers below 10 to two
		// digits. It keeps stepping until it finds a level whose state is LOCKED. For example,
		// from sc_W1Lvl09 it tries sc_W1Lvl10, then sc_W1Lvl11 if level 10 is not locked. The
		// world number never changes.
		do 
		{
			if (levelNumber < 10) 
			{
				stringLevelNumber = nextLevelName + "0" + levelNumber;
			}
			else 
			{
				stringLevelNumber = nextLevelName + levelNumber; 
			}
			levelNumber++; 
		} while (saveLoad.getPlatformSaveSystem().getState(stringLevelNumber) != scr_SaveLoadLevels.LOCKED);
		saveLoad.getPlatformSaveSystem().addNewState(stringLevelNumber, scr_SaveLoadLevels.UNLOCKED);
		saveLoad.getPlatformSaveSystem().addUnlockedShowed(stringLevelNumber);
	}
	
	private string[] splitLevelName()
	{
		string replace = Application.loadedLevelName;
		replace = replace.Replace ("sc_W", string.Empty);
		string[] split = Regex.Split (replace, "Lvl");
		return split;
	}
	
	private string makeNextLevelName (int worldNumber)
	{
		string nextLevelEnd = string.Empty;
		string worldName = string.Empty;
		string nextLevelName = string.Empty;
		nextLevelEnd = "Lvl";
		worldName = "sc_W" + worldNumber;
		nextLevelName = worldName + nextLevelEnd;
		return nextLevelName;
	}

	public void addZero ()
	{
		zeroNumber++;
	}

	public void subtractZero ()
	{
		zeroNumber--;
	}

	public bool isLevelFinished ()
	{
		return finished;
	}

	IEnumerator showCompleteTable (){
		scr_SaveLoadLevels saveLoad = new scr_SaveLoadLevels ();
		// The first level gets a longer pause when its saved state is still UNLOCKED, meaning it
		// is being completed for the first time.
		if (Application.loadedLevelName.Equals ("sc_W1Lvl01") && saveLoad.getPlatformSaveSystem().getState ("sc_W1Lvl01") == scr_SaveLoadLevels.UNLOCKED) {
			yield return new WaitForSeconds (1.5f);
		}
		else {
			yield return new WaitForSeconds(0.5f);
		}
		// The field is overwritten with the spawned instance, so after this it no longer refers to
		// the prefab.
		completed = Instantiate(completed, new Vector3 (0, 0, -11), Quaternion.identity) as GameObject;
		completed.GetComponent<scr_ColorSetter>().setColor(color);
		Instantiate(ratingTable);
		GameObject.Find ("obj_LevelNumber").GetComponent<scr_LevelNumber>().show();
		// Only objects tagged "Shadow" are tinted, and only those among the direct children and
		// grandchildren.
		foreach(Transform child in completed.transform)
			//go through the game object
		{
			if (child.tag.Equals("Shadow")) {
				child.GetComponent<scr_ColorSetter>().setColor(color);
			} else {
				foreach(Transform childChild in child.transform) {
						if (childChild.tag.Equals("Shadow")) {
						childChild.GetComponent<scr_ColorSetter>().setColor(color);						
					}
				}
			}
		}
		levelCompleteSound.Play ();
	}

	private void playMusic()
	{
		scr_Music music = GameObject.FindGameObjectWithTag ("Music").GetComponent<scr_Music> ();
		string [] levelName = splitLevelName ();
		int worldNumber = int.Parse (levelName[0]);
			// Worlds 1 to 5 each have their own track. Any other world number leaves the music
			// unchanged.
			switch (worldNumber) 
			{
				case 1:
					music.playMusic(scr_Music.Music.MUSICONE);
					break;
				case 2:
					music.playMusic(scr_Music.Music.MUSICTWO);
					break;
				case 3:
					music.playMusic(scr_Music.Music.MUSICTHREE);
					break;
				case 4:
					music.playMusic(scr_Music.Music.MUSICFOUR);
					break;
				case 5:
					music.playMusic(scr_Music.Music.MUSICFIVE);
					break;
			}
		}
}
