/*
 * Runs a pop-up table shown over a paused or finished level: it zooms in on start and, unless
 * completedTable is set, filters and lowers the music. A click zooms it out, re-enables operator
 * dragging, the pause button and game time, and hides the level number; Update destroys it once
 * that animation finishes. moveFromScreen instead removes it on the next physics step without
 * animation, optionally loading another level.
 */
using UnityEngine;

public class scr_PauseTable : MonoBehaviour 
{
	private bool switchMoveToCenter;
	private bool switchMoveFromScreen;
	private float completedWidth;
	
	private bool changeLevel;
	private string nextLevelName;
	private GameObject load;
	
	private bool destroy;
	
	private scr_DetectClick detectClick;
	
	private scr_SoundControler soundControler;
	
	public bool completedTable;
	
	// Use this for initialization
	void Start ()
	{
		detectClick = new scr_DetectClick(this.gameObject, false);
		
		soundControler = GetComponent< scr_SoundControler >();
		
		animateOnStart();
		
		load = GameObject.FindGameObjectWithTag("Load");
	}

	// Update is called once per frame
	void Update ()
	{
		// destroy is set by animateOnHide, so the object lives on until the zoom-out animation
		// reports finished.
		if (destroy && GetComponent<scr_Juiciness>().isFinished())
		{
			Destroy(this.gameObject);
		}
		
		if (detectClick.clickDetected())
		{
			GameObject.Find("obj_LevelControler").GetComponent<scr_OperatorMultitouch>().allowOperatorsMoves();
			GameObject.Find("obj_Pause").GetComponent<scr_PauseButton>().allowPause();
			
			Camera.main.GetComponent<scr_ScalableTime>().setPlayTimeEnabled(true);
			
			GameObject.Find("obj_LevelNumber").GetComponent<scr_LevelNumber>().hide();
			
			animateOnHide();
		}
	}
		
	void FixedUpdate()
	{
		if (switchMoveFromScreen)
		{
			switchMoveFromScreen = false;
			GameObject.Find("obj_LevelControler").GetComponent<scr_OperatorMultitouch>().allowOperatorsMoves();
			GameObject.Find("obj_Pause").GetComponent<scr_PauseButton>().allowPause();
			
			if (changeLevel)
			{
				// The level switch is requested before this object destroys itself.
				load.GetComponent<scr_LoadLevel>().goToLevel(nextLevelName, (int)scr_ColorSetter.colorNumber.BLUEBACKGROUND);
			}
			
			
			Destroy(this.gameObject);
		}
	}
	
	
	public void moveFromScreen(bool changeLevel, string levelName)
	{
		switchMoveFromScreen = true;
		this.changeLevel = changeLevel;
		nextLevelName = levelName;
	}
	
	private void animateOnStart()
	{		
		GetComponent< scr_Juiciness >().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTBACKCUBIC, 0, 1, 1);
		if (!completedTable)
		{
			soundControler.setLowPass(10000);
			soundControler.setHighPass(500);
			soundControler.setMusicVolume(-10);
		}
	}
	
	public void animateOnHide()
	{
		// The guard keeps repeated clicks from restarting the shrink or reapplying the audio
		// reset.
		if (!destroy)
		{
			GetComponent< scr_Juiciness >().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 1, 0, 0.5f);
			if (!completedTable)
			{
				soundControler.setLowPass(22000);
				soundControler.setHighPass(10);
				soundControler.setMusicVolume(-5);
			}
			
			destroy = true;
		}
	}
	
}
