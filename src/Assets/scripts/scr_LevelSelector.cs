/*
 * Sets up one level button on the level-select screen from its saved state, and plays staggered
 * reveal animations for it. The button and its shadow start hidden. setState shows or hides the
 * button, its lock and its completion badge, and decides whether the button can be clicked.
 * animationUnlocked and animationCompleted take the button's place in a sequence as a delay index.
 * Each step raises the sound pitch by 0.02 and adds 0.5 seconds of delay.
 */
using UnityEngine;

public class scr_LevelSelector : MonoBehaviour {
	public GameObject circle;
	public GameObject check;
	public GameObject shadow;
	public GameObject locked;

	public AudioSource levelCompleteShow;
	public AudioSource levelUnlockedShow;
	private scr_Juiciness juicinessShowing;
	private scr_Juiciness shadowJuicinessShowing;
	private int state;
	
	void Start () 
	{
		setButoonVisibility (false);
	}

	public void setState (int state)
	{
		if (state == scr_SaveLoadLevels.LOCKED) {
			circle.GetComponent<SpriteRenderer>().enabled = false;
			check.GetComponent<SpriteRenderer>().enabled = false;
			// A locked button stays invisible from Start. It is only shifted by 0.3 right and 0.3
			// down, and it does not become clickable.
			transform.position = new Vector3 (transform.position.x + 0.3f, transform.position.y - 0.3f, transform.position.z);
		}
		if (state == scr_SaveLoadLevels.UNLOCKED) {
			GetComponent<scr_LevelSelectButton>().setIsClickable(true);
			circle.GetComponent<SpriteRenderer>().enabled = false;
			check.GetComponent<SpriteRenderer>().enabled = false;
			setButoonVisibility(true);
		}
		if (state == scr_SaveLoadLevels.COMPLETED) 
		{
			locked.SetActive(false);
			GetComponent<scr_LevelSelectButton>().setIsClickable(true);
			circle.GetComponent<SpriteRenderer>().enabled = true;
			check.GetComponent<SpriteRenderer>().enabled = true;
			setButoonVisibility(true);
		}
	}
	
	private void fadeIn(int position)
	{
		// The animation components are added lazily the first time this is called, and the same
		// ones are reused after that.
		if (shadowJuicinessShowing == null) {
			shadowJuicinessShowing = shadow.gameObject.AddComponent<scr_Juiciness>();
			juicinessShowing = gameObject.AddComponent<scr_Juiciness>();
		}
		// For example, position 3 gives a pitch of 1.01 and a sound at 2.9 seconds. The button
		// stays hidden by alpha for 2.5 seconds, then fades in over 2 seconds.
		float pitch = position*0.02f;
		levelUnlockedShow.pitch = 0.95f + pitch;
		levelUnlockedShow.PlayDelayed ((position * 0.5f) +1.4f);
		setButoonVisibility (true);
		juicinessShowing.addAnimation (scr_Juiciness.DONTSHOWBYALPHA, scr_Juiciness.OUTCUBIC, 0f, 0f, (position * 0.5f)+1f);
		shadowJuicinessShowing.addAnimation (scr_Juiciness.DONTSHOWBYALPHA, scr_Juiciness.OUTCUBIC, 0f, 0f, (position * 0.5f)+1f);
		juicinessShowing.addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0f, 1f, 2f);
		shadowJuicinessShowing.addAnimation (scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0f, 1f, 2f);
	}

	private void badgeAnimation(int position)
	{
		// For example, position 3 gives a pitch of 1.06 and a sound at 3.3 seconds. The badge
		// stays hidden by scale for 3 seconds, then zooms from 5 down to 1 over 0.5 seconds. This
		// uses scr_Juiciness components already on circle and check.
		float pitch = position*0.02f;
		levelCompleteShow.pitch = 1f + pitch;
		levelCompleteShow.PlayDelayed ((position * 0.5f) +1.8f);
		circle.GetComponent<scr_Juiciness>().addAnimation (scr_Juiciness.DONTSHOWBYSCALE, scr_Juiciness.OUTCUBIC, 0f, 1f, (position * 0.5f) + 1.5f);
		check.GetComponent<scr_Juiciness>().addAnimation (scr_Juiciness.DONTSHOWBYSCALE, scr_Juiciness.OUTCUBIC, 0f, 1f, (position * 0.5f) + 1.5f);
		circle.GetComponent<scr_Juiciness>().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 5f, 1f, 0.5f);
		check.GetComponent<scr_Juiciness>().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 5f, 1f, 0.5f);
	}
	
	void Update () {
	}

	public void animationUnlocked (int delayUnlocked)
	{
		fadeIn (delayUnlocked);
	}

	public void animationCompleted (int delayCompleted)
	{
		badgeAnimation (delayCompleted);
	}

	private void setButoonVisibility (bool visibility)
	{
		GetComponent<SpriteRenderer>().enabled = visibility;
		shadow.GetComponent<SpriteRenderer>().enabled = visibility;
	}
}
