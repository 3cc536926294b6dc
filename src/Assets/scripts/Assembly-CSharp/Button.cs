/*
 * Base for pressable buttons: Update polls a click detector, tweens the button onto its shadow
 * while held and back on release with matching sounds, and on a click vibrates and calls the
 * subclass's clickAction. Subclasses must call base.Start, which sets up the components Update
 * uses.
 */
using UnityEngine;
using System.Collections;

public abstract class Button : MonoBehaviour 
{

	protected Button(){}

	/// <summary>
	/// Length in seconds of each push or release tween.
	/// </summary>
	private float PUSHRESPONSETIME = 0.1f;
	
	private float shadowOffset;
	public GameObject shadow;
	private scr_DetectClick clickDetector;
	private bool pushedDown, firstUpdate = true;
	private scr_Juiciness juiciness, shadowJuiciness;
	
	private Vector3 localPosition;

	public AudioSource pressSound, releaseSound;
	public bool isClickable = true;

	
	
	public virtual void Start () {
		juiciness = GetComponent<scr_Juiciness>();	
		shadowJuiciness = shadow.GetComponent<scr_Juiciness> ();
		clickDetector = new scr_DetectClick(this.gameObject, true);

	}
	
	public virtual void Update () {

		// Rest positions are read on the first frame, after Start has run, so later moves need
		// recalculateLocalPosition.
		if (firstUpdate) {
			localPosition = this.transform.localPosition;
			shadowOffset = shadow.transform.localPosition.x;
			firstUpdate = false;
		}

		if (isClickable) {
			pushEffect ();
		
			// pushUp runs first so a click always ends with the released pose and sound before
			// clickAction.
			if (clickDetector.clickDetected ()) {
				pushUp ();
				Vibration.VibrateIfOn (30);
				clickAction ();
			}
		}

		// Once the shadow tween ends, snap to the exact end pose; e.g. offset 0.2 at rest (1,2)
		// gives pressed position (1.2,1.8) with the shadow under it at (0,0).
		if(shadowJuiciness.isFinished()){
			if(pushedDown){
				
				this.transform.localPosition = new Vector3 (localPosition.x + shadowOffset, localPosition.y - shadowOffset, localPosition.z);
				shadow.transform.localPosition = new Vector3 (0.0f, 0.0f, 1);
				
			}else{
				this.transform.localPosition = localPosition;
				shadow.transform.localPosition = new Vector3 (shadowOffset, -shadowOffset, 1);
				
			}
		}
	}

	public void recalculateLocalPosition(){
		localPosition = this.transform.localPosition;
	}

	public virtual void clickAction(){

	}
	
	public void pushEffect(){
		
		// On a change of press state, running tweens are stopped so the new one does not run
		// alongside the old one.
		if (clickDetector.pushDownDetected() != pushedDown) {
			juiciness.stopAllAnimations();
			shadowJuiciness.stopAllAnimations();
		}
		
		if(clickDetector.pushDownDetected()){
			pushDown ();
		}else{
			pushUp ();
		}
	}
	
	private void pushDown(){
		if (!pushedDown) {
			pushAnimation (juiciness, localPosition.x, localPosition.x + shadowOffset, localPosition.y, localPosition.y - shadowOffset);
			pushAnimation (shadowJuiciness, shadowOffset, 0.0f, -shadowOffset, 0.0f);
			pressSound.Play();
			pushedDown = true;
		}
	}
	
	private void pushUp(){
		if (pushedDown) {
			pushAnimation (juiciness, localPosition.x + shadowOffset, localPosition.x, localPosition.y - shadowOffset, localPosition.y);
			pushAnimation (shadowJuiciness, 0.0f, shadowOffset, 0.0f, -shadowOffset);
			releaseSound.Play();
			pushedDown = false;
		}
	}
	
	private void pushAnimation(scr_Juiciness juiciness, float startX, float endX, float startY, float endY ){
		EasingContainer easeX = new EasingContainer(scr_Juiciness.TRANSLATEX, scr_Juiciness.OUTCUBIC, startX, endX, PUSHRESPONSETIME);
		EasingContainer easeY = new EasingContainer(scr_Juiciness.TRANSLATEY, scr_Juiciness.OUTCUBIC, startY, endY, PUSHRESPONSETIME);
		ArrayList easings = new ArrayList();
		easings.Add(easeX);
		easings.Add(easeY);
		juiciness.addAnimations(easings);
	}

}
