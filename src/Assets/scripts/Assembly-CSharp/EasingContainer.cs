/*
 * Immutable record of one tween: what to animate and which easing curve, both as scr_Juiciness int
 * codes, plus start value, end value and duration in seconds, read back through getters.
 */
using UnityEngine;

public class EasingContainer
{
	
	private float duration;
	private int easingFunction;
	private float startValue;
	private float endValue;
	private int action;

	public EasingContainer(int action, int easingFunction, float startValue, float endValue, float duration) 
	{
		this.action = action;
		this.easingFunction = easingFunction;
		this.startValue = startValue;
		this.endValue = endValue;
		this.duration = duration;
	}

	public float getDuration(){return duration;}
	public int getEasingFunction(){return easingFunction;}
	public float getStartValue(){return startValue;}
	public float getEndValue(){return endValue;}
	public int getAction(){return action;}	

}
