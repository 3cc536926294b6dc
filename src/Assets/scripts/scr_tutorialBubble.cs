/*
 * Tutorial bubble that each frame copies the text of the dotNumber TextMesh into its own number
 * and pulses the number when it changes. It shows a green smile for "0" and a red one otherwise,
 * pulsing the smile on each crossing into or out of zero. Start caches components and queues an
 * appear animation on four scr_Juiciness components.
 */
using UnityEngine;

public class scr_tutorialBubble : MonoBehaviour {

	public GameObject number;
	public GameObject smile;
	public GameObject dotNumber;
	public GameObject shadow;
	public Sprite greenSmile;
	public Sprite redSmile;
	
	private TextMesh numberText;
	private SpriteRenderer smileRenderer;
	private TextMesh dotNumberText;
	
	private scr_Juiciness juiciness;
	private scr_Juiciness smileJuiciness;
	private scr_Juiciness numberJuiciness;
	private scr_Juiciness shadowJuiciness;

	private string previousValue;
	/// <summary>
	/// Keeps the first Update from pulsing, since previousValue then holds the number's initial
	/// text rather than a value copied from dotNumber.
	/// </summary>
	private bool firstUpdate = true;

	void Start () 
	{
		numberText = number.GetComponent<TextMesh> ();
		smileRenderer = smile.GetComponent<SpriteRenderer> ();
		dotNumberText = dotNumber.GetComponent<TextMesh> ();

		juiciness = GetComponent<scr_Juiciness>();
		smileJuiciness = smile.GetComponent<scr_Juiciness>();
		numberJuiciness = number.GetComponent<scr_Juiciness>();
		shadowJuiciness = shadow.GetComponent<scr_Juiciness>();

		show();
	}
	
	void Update () 
	{
		
		previousValue = numberText.text;
		numberText.text = dotNumberText.text;

		if (!previousValue.Equals (numberText.text) && !firstUpdate) {
			// Two back-to-back scale steps, 0.6 to 0.7 and then 0.7 to 0.6, each passing 0.2.
			numberJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.6f, 0.7f, 0.2f);
			numberJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.7f, 0.6f, 0.2f);
		}

		if (numberText.text.Equals ("0")) {
			if (!previousValue.Equals ("0") && !firstUpdate){
				smileJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.8f, 0.88f, 0.2f);
				smileJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.88f, 0.8f, 0.2f);
			}
			smileRenderer.sprite = greenSmile;
		} else {
			if (previousValue.Equals ("0") && !firstUpdate){
				smileJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.8f, 0.88f, 0.2f);
				smileJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.88f, 0.8f, 0.2f);
			}
			smileRenderer.sprite = redSmile;
		}
		
		firstUpdate = false;

	}
	
	private void show()
	{
		startAnimation (juiciness);
		startAnimation (smileJuiciness);
		startAnimation (numberJuiciness);
		startAnimation (shadowJuiciness);
	}

	private void startAnimation(scr_Juiciness juiciness){
		// Delay grows with x, so bubbles further right appear later: x = 5 gives a delay of 0.4,
		// and the DONTSHOWBYALPHA step receives 0.4*1.5 + 2 = 2.6.
		float delay = (transform.position.x + 15) / 50;
		juiciness.addAnimation(scr_Juiciness.DONTSHOWBYALPHA, scr_Juiciness.OUTBACKCUBIC, 0, 1, delay*1.5f + 2);
		juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 0, 1, 2);
	}
	
}
