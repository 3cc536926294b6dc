/*
 * Scrolls a row of five level-select sections sideways with touch or mouse drags and snaps it to
 * one section at a time. Sections sit one step apart, a step being twice the world x of the
 * screen's right edge, and the object rests at minus the step times the section index. A drag
 * moves the object with the pointer and picks a target x in xPosition. Release flags returnBack,
 * the next Update adds a tween to that target, and arrival triggers level-button progress
 * animations, a vibration and a click. A coroutine nudges the row after idle time, and the current
 * section chooses the music.
 */
using UnityEngine;
using System.Collections;
using System;

public class scr_Swipe : MonoBehaviour
{

	/// <summary>
	/// World-x gap between the object and the pointer at press, added back while dragging so the
	/// row does not jump to the pointer.
	/// </summary>
	private Vector3 offset;

	/// <summary>
	/// Set on release after a drag and cleared by snapWievToGrid on the next Update.
	/// </summary>
	private bool returnBack;

	/// <summary>
	/// Resting x of the chosen target section (0, minus one step, minus two steps and so on); this
	/// is also the value stored under saveName.
	/// </summary>
	private float xPosition;

	private bool swipeHappened;

	private bool firstUpdate;

	private bool movingToPosition;

	/// <summary>
	/// Index 0 to 4 of the section the row currently rests on; it keeps its old value while the row
	/// is between sections.
	/// </summary>
	private int actualPosition;

	public string saveName;

	public int defaultPosition;

	private int color;

	private scr_Juiciness juiciness;

	private scr_SaveLoadLevels saveLoad;

	private Coroutine corout;

	private scr_Music music;

	/// <summary>
	/// Plus one, minus one or zero sections from the last mouse drag; only the mouse path sets it,
	/// so on Android it stays 0.
	/// </summary>
	private int changeInPosition;

	/// <summary>
	/// Section index that mouse drags are counted from; synced to actualPosition on the first
	/// Update and advanced by changeInPosition at each snap.
	/// </summary>
	private int movingToPositionNumber;

	/// <summary>
	/// Screen position where the mouse button went down; it is not updated during the drag, so
	/// deltas are measured from the press.
	/// </summary>
	private Vector2 mousePosition;

	public AudioSource swipeClick;

	/// <summary>
	/// Idle seconds between tease nudges.
	/// </summary>
	private float teaseTime = 15f;

	/// <summary>
	/// World units a tease nudge moves the row before it springs back.
	/// </summary>
	private float teaseDistance = 8f;

	private new Camera camera;

	void Start ()
	{
		saveLoad = new scr_SaveLoadLevels ();
		
		returnBack = false;
		
		firstUpdate = true;
		
		swipeHappened = false;
		
		movingToPosition = false;
		
		juiciness = GetComponent<scr_Juiciness> ();
	
		// Starts the idle timer; any press stops it and every release restarts it.
		corout = StartCoroutine (tease (teaseTime));
	
		// Requires an object tagged Music that carries scr_Music in the scene, otherwise this line
		// throws.
		music = GameObject.FindGameObjectWithTag ("Music").GetComponent<scr_Music> ();

		camera = Camera.main;
	}

	/// <summary>
	/// Syncs each level button (a grandchild tagged LevelSelectButton) with its saved state. A
	/// LOCKED level whose button is marked isClickable is promoted to UNLOCKED both in the save and
	/// on the button; every other button just shows its saved state. The save is written once after
	/// the loop, whether or not anything changed.
	/// </summary>
	private void setButtonsStates ()
	{
		foreach (Transform child  in transform) {
			foreach (Transform button in child.transform ) {
				if (button.tag == "LevelSelectButton") {
					String levelName = button.gameObject.GetComponent<scr_LevelSelectButton> ().levelName;
					int levelState = saveLoad.getPlatformSaveSystem ().getState (levelName);

					if (levelState == scr_SaveLoadLevels.LOCKED && button.gameObject.GetComponent<scr_LevelSelectButton> ().isClickable) {
						saveLoad.getPlatformSaveSystem ().addNewState (levelName, scr_SaveLoadLevels.UNLOCKED);
						button.gameObject.GetComponent<scr_LevelSelector> ().setState (scr_SaveLoadLevels.UNLOCKED);
					} else {
						button.gameObject.GetComponent<scr_LevelSelector> ().setState (levelState);
					}
				}
			}
		}
		
		saveLoad.getPlatformSaveSystem ().Save ();
	}

	void Update ()
	{

		// Runs once and in this order: the saved position must be applied before
		// refreshActualPosition reads the transform, and actualPosition must be set before
		// showProgress and before movingToPositionNumber is synced to it.
		if (firstUpdate) {

			loadPosition ();
			
			refreshActualPosition ();
			
			setButtonsStates ();
			
			showProgress (getActualPosition ());
			
			movingToPositionNumber = actualPosition;
			firstUpdate = false;				
		}
		
		// Android reads touches; every other platform, the editor included, reads the mouse.
		if (StaticVariables.touchInputEnabled) {
			 
			if (Application.platform.Equals (RuntimePlatform.Android)) {
				scanTouchInput ();
			}  else {
				scanMouseInput ();
			}
		}


		// While a snap tween runs, arrival is checked and the section index is refreshed each
		// frame.
		if (movingToPosition) {
			vibrateAndAnimateOnDestination ();
			
			refreshActualPosition ();
		}


		// A release flagged by this frame's input becomes a snap tween on the same frame.
		if (returnBack) {
			snapWievToGrid (xPosition);
		}
		
		// Requested every frame for the current section.
		playMusic ();
	}

	/// <summary>
	/// Plays pending progress animations for the buttons in the section whose
	/// scr_SwipeSectionPosition.position equals position. A level found in the save's unlocked or
	/// completed "showed" list (index not -1) gets the matching animation with that index, and one
	/// level can get both. Names are removed from the lists only after the loop, then saved once,
	/// so each animation plays a single time. Every direct child must carry
	/// scr_SwipeSectionPosition, or the position check throws.
	/// </summary>
	private void showProgress (int position)
	{
		bool animateExecuted = false;
		ArrayList unlockedLevelNames = new ArrayList ();
		ArrayList completedLevelNames = new ArrayList ();
			
		foreach (Transform child  in transform) {
			if (child.GetComponent<scr_SwipeSectionPosition> ().position == position) {
				foreach (Transform button in child.transform ) {
					if (button.tag == "LevelSelectButton") {
							
						String levelName = button.gameObject.GetComponent<scr_LevelSelectButton> ().levelName;
							
						int numInLevelsToAnimateCompleted = saveLoad.getPlatformSaveSystem ().indexOfCompletedShowed (levelName);
						int numInLevelsToAnimateUnlocked = saveLoad.getPlatformSaveSystem ().indexOfUnlockedShowed (levelName);
								  
						if (numInLevelsToAnimateUnlocked != -1) {
							button.gameObject.GetComponent<scr_LevelSelector> ().animationUnlocked (numInLevelsToAnimateUnlocked);
							unlockedLevelNames.Add (levelName);
							animateExecuted = true;
						}
							
						if (numInLevelsToAnimateCompleted != -1) {
							button.gameObject.GetComponent<scr_LevelSelector> ().animationCompleted (numInLevelsToAnimateCompleted);			
							completedLevelNames.Add (levelName);
							animateExecuted = true;
						}
							
					}
				}
			}
		}
		
		if (animateExecuted) {
				
			foreach (String levelName in unlockedLevelNames) {
				saveLoad.getPlatformSaveSystem ().removeFromUnlockedShowed (levelName);
			}
				
			foreach (String levelName in completedLevelNames) {
				saveLoad.getPlatformSaveSystem ().removeFromCompletedShowed (levelName);
			}
				
			saveLoad.getPlatformSaveSystem ().Save ();
				
		}
	}

	private void scanTouchInput ()
	{
		// Every active touch is handled, not only the first.
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			
			if (touch.phase == TouchPhase.Began) {
				touchBegan (touch.position);
			}
			
			if (touch.phase == TouchPhase.Moved) {
				// Moves of one pixel or less are ignored, so a still tap does not count as a
				// swipe.
				if (touch.deltaPosition.magnitude > 1) {
					swipeHappened = true;
					touchMoved (touch.position, touch.deltaPosition.x);
				}
			}
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				// A release that ends a swipe snaps the row; continue skips the restart below
				// because touchEnded already restarts the tease.
				if (swipeHappened) {
					touchEnded ();
					swipeHappened = false;
					continue;
				}
			}


			// A release without a swipe only restarts the idle timer that touchBegan stopped.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				StopCoroutine (corout);
				corout = StartCoroutine (tease (teaseTime));
			}



		}
	}

	private void scanMouseInput ()
	{

		if (Input.GetMouseButtonDown (0)) {
			touchBegan (Input.mousePosition);
			mousePosition = Input.mousePosition;

		}

		if (Input.GetMouseButton (0)) {
						// Distance is measured from the press point, so once the pointer is more
						// than one pixel away every held frame counts as a swipe; the delta passed
						// is press x minus current x, positive when dragged left.
						if ((mousePosition - (Vector2)Input.mousePosition).magnitude > 1) {
								swipeHappened = true;
								touchMoved (Input.mousePosition, mousePosition.x - Input.mousePosition.x);
						}
				}
		
		if (Input.GetMouseButtonUp (0) && swipeHappened) {
			touchEnded ();
			swipeHappened = false;
		} else if (Input.GetMouseButtonUp (0)) {
			StopCoroutine (corout);
			corout = StartCoroutine (tease (teaseTime));
		}

	}

	/// <summary>
	/// Stops the tease timer and any running tween, cancels a pending arrival check and records the
	/// pointer offset. The screen point uses y 0 and z 0, so only the x of the result is used.
	/// </summary>
	private void touchBegan (Vector2 position)
	{
		StopCoroutine (corout);
		juiciness.stopAllAnimations ();
		movingToPosition = false;
		
		juiciness.stopAllAnimations ();
		
		offset = gameObject.transform.position - camera.ScreenToWorldPoint (new Vector3 (position.x, 0, 0));
	}

	private void touchMoved (Vector2 position, float deltaPosition)
	{
		
		Vector3 positionMethod = new Vector3 (position.x, 0, 0);
		
		Vector3 calculatedScreenPosition = camera.ScreenToWorldPoint (positionMethod) + offset;
		
		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		// tohle je kvuli limitee zleva a zprava
		if (calculatedScreenPosition.x < 5 && calculatedScreenPosition.x > -(((screenSize.x * 2) / 2) * 8) - 5) {
			// ((screenSize.x * 2) / 2) * 8 is four steps, so the row follows the pointer only
			// between 5 units right of section 0 and 5 units left of section 4; outside that range
			// it stays put.
			Vector3 pos = new Vector3 (calculatedScreenPosition.x, 0, 0);
			transform.position = pos;
		}
		
		// The target is picked from the unclamped pointer position, even when the move above was
		// refused.
		selectPosition (calculatedScreenPosition, deltaPosition);
	}

	private void touchEnded ()
	{
		StopCoroutine (corout);
		corout = StartCoroutine (tease (teaseTime));
		// Stores the target x rather than the current one, so the next load opens at the section
		// being snapped to.
		PlayerPrefs.SetFloat (saveName, getXPosition ());
		returnBack = true;
	}

	private void snapWievToGrid (float position)
	{
		movingToPosition = true;
		
		// Tweens x from where the drag left it to the target over 0.5 s.
		juiciness.addAnimation (scr_Juiciness.TRANSLATEX, scr_Juiciness.OUTBACKCUBICSMALL, transform.position.x, position, 0.5f);
		
		returnBack = false;
		
		// Keeps the mouse path's counted section in step with the chosen target; on Android this
		// adds 0.
		movingToPositionNumber += changeInPosition;
	}

	private void vibrateAndAnimateOnDestination ()
	{
		// Unity's Vector3 == allows only a tiny tolerance, so this holds once the tween ends on
		// the target with y and z at 0; until then movingToPosition stays true and the check
		// repeats every frame.
		if (transform.position == new Vector3 (xPosition, 0, 0)) {
			showProgress (getActualPosition ());
			Vibration.VibrateIfOn(25);
			swipeClick.Play ();
			movingToPosition = false;
		}
	}

	/// <summary>
	/// Sets the section index when x is within 0.5 of a section's resting x. Example with a step of
	/// 10: x -9.7 gives 1, while x -5 matches nothing and the previous index stays. Positions
	/// beyond index 4 never match.
	/// </summary>
	private void refreshActualPosition ()
	{
		float actualPositionCorrection = 0.5f;
		
		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		if (transform.position.x < (0) + actualPositionCorrection && transform.position.x > (0) - actualPositionCorrection) {
			actualPosition = 0;
		} else if (transform.position.x < -(screenSize.x * 2) + actualPositionCorrection && transform.position.x > -(screenSize.x * 2) - actualPositionCorrection) {
			actualPosition = 1;
		} else if (transform.position.x < -(screenSize.x * 2) * 2 + actualPositionCorrection && transform.position.x > -(screenSize.x * 2) * 2 - actualPositionCorrection) {
			actualPosition = 2;
		} else if (transform.position.x < -(screenSize.x * 2) * 3 + actualPositionCorrection && transform.position.x > -(screenSize.x * 2) * 3 - actualPositionCorrection) {
			actualPosition = 3;
		} else if (transform.position.x < -(screenSize.x * 2) * 4 + actualPositionCorrection && transform.position.x > -(screenSize.x * 2) * 4 - actualPositionCorrection) {
			actualPosition = 4;
		}
	}

	public int getActualPosition ()
	{
		return actualPosition;
	}

	private void selectPosition (Vector3 positionMethod, float deltaPosition)
	{
		
		if (Application.platform.Equals (RuntimePlatform.Android)) {
			selectPositionMobile (positionMethod, deltaPosition);
		} else {
			selectPositionMouse (deltaPosition);
		}
	}

	/// <summary>
	/// Picks the target from the pointer-driven x, with boundaries in half-screen-edge units that
	/// depend on drag direction. Moving left (delta below 0) switches to the next section after a
	/// quarter step, while moving right needs x within a quarter step of the earlier section.
	/// Example with screenSize.x 5 (step 10): x -3 moving left passes -2.5 and targets -10; the
	/// same x moving right stays above -7.5 and targets 0.
	/// </summary>
	private void selectPositionMobile (Vector3 positionMethod, float deltaPosition)
	{

		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		if (deltaPosition < 0) {
			if (positionMethod.x > -(screenSize.x / 2)) {
				xPosition = 0;
			} else if (positionMethod.x <= -(screenSize.x / 2) && positionMethod.x > -(screenSize.x / 2) * 5) {
				xPosition = -(screenSize.x * 2);
			} else if (positionMethod.x <= -(screenSize.x / 2) * 5 && positionMethod.x > -(screenSize.x / 2) * 9) {
				xPosition = -(screenSize.x * 2) * 2;
			} else if (positionMethod.x <= -(screenSize.x / 2) * 9 && positionMethod.x > -(screenSize.x / 2) * 13) {
				xPosition = -(screenSize.x * 2) * 3;
			} else if (positionMethod.x <= -(screenSize.x / 2) * 13) {
				xPosition = -(screenSize.x * 2) * 4;
			}
		} else {
			if (positionMethod.x > -(screenSize.x / 2) * 3) {
				xPosition = 0;
			} else if (positionMethod.x <= -(screenSize.x / 2) * 3 && positionMethod.x > -(screenSize.x / 2) * 7) {
				xPosition = -(screenSize.x * 2);
			} else if (positionMethod.x <= -(screenSize.x / 2) * 7 && positionMethod.x > -(screenSize.x / 2) * 11) {
				xPosition = -(screenSize.x * 2) * 2;
			} else if (positionMethod.x <= -(screenSize.x / 2) * 11 && positionMethod.x > -(screenSize.x / 2) * 15) {
				xPosition = -(screenSize.x * 2) * 3;
			} else if (positionMethod.x <= -(screenSize.x / 2) * 15) {
				xPosition = -(screenSize.x * 2) * 4;
			}
		}
	}

	private void selectPositionMouse (float deltaPosition)
	{
		
		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		// Screen.width / 8 is integer pixels, for example 100 on an 800-pixel screen; a drag past
		// it moves one section and never more.
		if (deltaPosition > Screen.width / 8) {
			changeInPosition = 1;
		} else if (deltaPosition < -Screen.width / 8) {
			changeInPosition = -1;
		} else {
			changeInPosition = 0;
		}
		
		// A sum outside 0 to 4 matches no case and leaves xPosition at its previous target.
		switch (movingToPositionNumber + changeInPosition) {
			
		case 0:
			xPosition = 0;
			break;
			
		case 1:
			xPosition = -(screenSize.x * 2);
			break;
			
		case 2:
			xPosition = -(screenSize.x * 2) * 2;
			break;
			
		case 3:
			xPosition = -(screenSize.x * 2) * 3;
			break;
			
		case 4:
			xPosition = -(screenSize.x * 2) * 4;
			break;
			
		}
	}

	/// <summary>
	/// Names the color of the target section from xPosition with a 0.1 tolerance. The first two
	/// sections swap Red and Blue depending on whether the loaded scene is "menu". Anything right
	/// of -0.1 counts as the first section, and an x between sections returns "Error".
	/// </summary>
	public string getSelectedColor ()
	{
		String rightColor;
		String leftColor;
		String green = "Green";
		String yellow = "Yellow";
		String orange = "Orange";
		
		if (Application.loadedLevelName.Equals ("menu")) {
			rightColor = "Red";
		} else {
			rightColor = "Blue";
		}
		
		if (Application.loadedLevelName.Equals ("menu")) {
			leftColor = "Blue";
		} else {
			leftColor = "Red";
		}
		
		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		if (xPosition >= -0.1) {
			return rightColor;
		} else if ((-(screenSize.x * 2) - 0.1 <= xPosition) && (xPosition <= -(screenSize.x * 2) + 0.1)) {
			return leftColor;
		} else if ((-(screenSize.x * 2) * 2 - 0.1 <= xPosition) && (xPosition <= -(screenSize.x * 2) * 2 + 0.1)) {
			return green;
		} else if ((-(screenSize.x * 2) * 3 - 0.1 <= xPosition) && (xPosition <= -(screenSize.x * 2) * 3 + 0.1)) {
			return yellow;
		} else if ((-(screenSize.x * 2) * 4 - 0.1 <= xPosition) && (xPosition <= -(screenSize.x * 2) * 4 + 0.1)) {
			return orange;
		}
		
		return "Error";
	}

	public float getXPosition ()
	{
		return xPosition;
	}

	/// <summary>
	/// Waits time seconds, runs one nudge, then starts a fresh copy of itself, so the nudge repeats
	/// every teaseTime until something stops it.
	/// </summary>
	IEnumerator tease (float time)
	{
		yield return new WaitForSeconds (time);
		teaseAnimationController ();
		StopCoroutine (corout);
		corout = StartCoroutine (tease (teaseTime));
	}

	private void teaseAnimationController ()
	{
		// At the first section the nudge goes negative, toward section 1, and at the last it goes
		// positive, so it never points past an end; between them Range(0, 2) gives 0 or 1 and
		// picks the direction at random.
		if (getActualPosition () == 0) {
			teaseAnimationExecute (-(teaseDistance));
		} else if (getActualPosition () == 4) {
			teaseAnimationExecute (teaseDistance);
		} else {
			if (UnityEngine.Random.Range (0, 2) == 1) {
				teaseAnimationExecute (teaseDistance);
			} else {
				teaseAnimationExecute (-(teaseDistance));
			}
		}
	}

	private void teaseAnimationExecute (float deltaMove)
	{
		// Adds a move of deltaMove over 2 s, a 0.25 s wait and an elastic move back to the current
		// x over 1.25 s; the click is scheduled 2.35 s ahead.
		swipeClick.PlayDelayed (2.35f);
		juiciness.addAnimation (scr_Juiciness.TRANSLATEX, scr_Juiciness.OUTCUBIC, transform.position.x, transform.position.x + deltaMove, 2);
		juiciness.addAnimation (scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0, 0, 0.25f);
		juiciness.addAnimation (scr_Juiciness.TRANSLATEX, scr_Juiciness.ELASTIC, transform.position.x + deltaMove, transform.position.x, 1.25f);
	}

	private void loadPosition ()
	{
		Vector2 screenSize = new Vector2 (Screen.width, 0);
		screenSize = camera.ScreenToWorldPoint (screenSize);
		
		// Without a saved value the row opens at defaultPosition's section: with defaultPosition 2
		// and a step of 10 that is x -20.
		float xPos = PlayerPrefs.GetFloat (saveName, -defaultPosition * (screenSize.x * 2));
		Vector3 position = new Vector3 (xPos, 0, 0);
		transform.position = position;
		
		xPosition = xPos;
	}

	private void playMusic ()
	{
		// In the "menu" scene the first two sections swap tracks ONE and TWO; other scenes play
		// the tracks in section order.
		if (Application.loadedLevelName.Equals ("menu")) {
			switch (getActualPosition ()) {
			case 0:
				music.playMusic (scr_Music.Music.MUSICTWO);
				break;
			case 1:
				music.playMusic (scr_Music.Music.MUSICONE);
				break;
			case 2:
				music.playMusic (scr_Music.Music.MUSICTHREE);
				break;
			case 3:
				music.playMusic (scr_Music.Music.MUSICFOUR);
				break;
			case 4:
				music.playMusic (scr_Music.Music.MUSICFIVE);
				break;
			}
		} else {
			switch (getActualPosition ()) {
			case 0:
				music.playMusic (scr_Music.Music.MUSICONE);
				break;
			case 1:
				music.playMusic (scr_Music.Music.MUSICTWO);
				break;
			case 2:
				music.playMusic (scr_Music.Music.MUSICTHREE);
				break;
			case 3:
				music.playMusic (scr_Music.Music.MUSICFOUR);
				break;
			case 4:
				music.playMusic (scr_Music.Music.MUSICFIVE);
				break;
			}
		}
	}
}
