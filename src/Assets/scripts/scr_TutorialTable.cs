/*
 * Animated tutorial panel. Start hides the panel's renderer and its five main pieces, then runs
 * the show coroutine, which reveals them one at a time and finally sets hideFlag. From then on
 * Update fades the panel and every assigned piece, shadow and caption toward transparent each
 * frame. Shadows and captions are not deactivated in Start; they are only faded.
 */
using UnityEngine;
using System.Collections;

public class scr_TutorialTable : MonoBehaviour {

	public GameObject firstDot;
	public GameObject secondDot;
	public GameObject arrow;
	public GameObject cross;
	public GameObject ok;
	
	public GameObject firstDotShadow;
	public GameObject secondDotShadow;
	public GameObject arrowShadow;
	public GameObject crossShadow;
	public GameObject okShadow;
	
	public GameObject firstDotText;
	public GameObject secondDotText;

	/// <summary>
	/// Set once at the end of show and never cleared, so the fade runs on every frame after that.
	/// </summary>
	private bool hideFlag;

	void Start () 
	{
		GetComponent<Renderer> ().enabled = false;
		firstDot.SetActive (false);
		secondDot.SetActive (false);
		arrow.SetActive (false);
		cross.SetActive (false);
		ok.SetActive (false);
		startCor ();

	}
	
	void Update () 
	{

		if (hideFlag) {
			// Only alpha changes here: Color.Lerp toward Color.clear with t = 2*deltaTime cuts
			// alpha by that fraction each frame, while RGB keeps its value. At 60 fps t is about
			// 0.033, so alpha goes 1, 0.967, 0.935 and so on, nearing but never reaching zero. A
			// frame longer than 0.5 s clamps t to 1 and drops alpha straight to zero.
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r,GetComponent<Renderer>().material.color.g,GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			
			// Each child ignores its own alpha and takes the panel's alpha, already lowered on the
			// line above, lerped one more step. Starting from alpha 1 at 60 fps, the panel reads
			// 0.967 and the children 0.935, so all children fade in lockstep slightly ahead of the
			// panel.
			firstDot.GetComponent<Renderer>().material.color = new Color(firstDot.GetComponent<Renderer>().material.color.r,firstDot.GetComponent<Renderer>().material.color.g,firstDot.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			secondDot.GetComponent<Renderer>().material.color = new Color(secondDot.GetComponent<Renderer>().material.color.r,secondDot.GetComponent<Renderer>().material.color.g,secondDot.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			arrow.GetComponent<Renderer>().material.color = new Color(arrow.GetComponent<Renderer>().material.color.r,arrow.GetComponent<Renderer>().material.color.g,arrow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			cross.GetComponent<Renderer>().material.color = new Color(cross.GetComponent<Renderer>().material.color.r,cross.GetComponent<Renderer>().material.color.g,cross.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			ok.GetComponent<Renderer>().material.color = new Color(ok.GetComponent<Renderer>().material.color.r,ok.GetComponent<Renderer>().material.color.g,ok.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			
			firstDotShadow.GetComponent<Renderer>().material.color = new Color(firstDotShadow.GetComponent<Renderer>().material.color.r,firstDotShadow.GetComponent<Renderer>().material.color.g,firstDotShadow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			secondDotShadow.GetComponent<Renderer>().material.color = new Color(secondDotShadow.GetComponent<Renderer>().material.color.r,secondDotShadow.GetComponent<Renderer>().material.color.g,secondDotShadow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			arrowShadow.GetComponent<Renderer>().material.color = new Color(arrowShadow.GetComponent<Renderer>().material.color.r,arrowShadow.GetComponent<Renderer>().material.color.g,arrowShadow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			crossShadow.GetComponent<Renderer>().material.color = new Color(crossShadow.GetComponent<Renderer>().material.color.r,crossShadow.GetComponent<Renderer>().material.color.g,crossShadow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			okShadow.GetComponent<Renderer>().material.color = new Color(okShadow.GetComponent<Renderer>().material.color.r,okShadow.GetComponent<Renderer>().material.color.g,okShadow.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			
			firstDotText.GetComponent<Renderer>().material.color = new Color(firstDotText.GetComponent<Renderer>().material.color.r,firstDotText.GetComponent<Renderer>().material.color.g,firstDotText.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
			secondDotText.GetComponent<Renderer>().material.color = new Color(secondDotText.GetComponent<Renderer>().material.color.r,secondDotText.GetComponent<Renderer>().material.color.g,secondDotText.GetComponent<Renderer>().material.color.b,Color.Lerp(GetComponent<Renderer>().material.color,Color.clear,2*Time.deltaTime).a);
		}
	}

	/// <summary>
	/// Starts show by name, so StopCoroutine("show") can halt it; each further call runs another
	/// copy of the sequence alongside the first.
	/// </summary>
	public void startCor(){
		StartCoroutine ("show");
	}

	IEnumerator show()
	{
		// Timeline in scaled time: panel at 0.3 s, first dot at 0.6 s, cross at 1.3 s, arrow at
		// 2.0 s, second dot at 2.7 s, ok at 3.4 s, and the fade starts at 6.4 s.
		yield return new WaitForSeconds(0.3f);
		GetComponent<Renderer> ().enabled = true;
		yield return new WaitForSeconds(0.3f);
		firstDot.SetActive (true);
		yield return new WaitForSeconds(0.7f);
		cross.SetActive (true);
		yield return new WaitForSeconds(0.7f);
		arrow.SetActive (true);
		yield return new WaitForSeconds(0.7f);
		secondDot.SetActive (true);
		yield return new WaitForSeconds(0.7f);
		ok.SetActive (true);
		yield return new WaitForSeconds(3f);
		hideFlag = true;
	}

}
