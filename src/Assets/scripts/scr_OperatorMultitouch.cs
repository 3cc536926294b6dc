/*
 * Routes pointer input to operator pieces. A press that hits a collider tagged Operator under mask
 * is stored in touches under its finger id, or under CLICK_ID for the mouse. Later moves and the
 * release go to that same piece. Android reads all touches and other platforms the left mouse
 * button; nothing runs while operatorsMoves or StaticVariables.touchInputEnabled is false.
 */
using UnityEngine;
using System.Collections;

public class scr_OperatorMultitouch : MonoBehaviour
{
	private const int CLICK_ID = -2;
	/// <summary>
	/// Maps a pointer id to the operator it holds; a Hashtable lookup of a missing key gives null,
	/// which the move and end handlers test for.
	/// </summary>
	private System.Collections.Hashtable touches;
	public LayerMask mask;
	
	private bool operatorsMoves = true;
	
	
	void Start ()
	{
		touches = new System.Collections.Hashtable();
	}
	
	void Update()
	{
		if (operatorsMoves &&
			StaticVariables.touchInputEnabled)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				touchInput();
			}
			else
			{
				mouseInput();
			}
		}
	}
	
	private void touchInput()
	{
		for (int i=0; i < Input.touchCount; i++)
	    {
	        Touch touch = Input.GetTouch(i);
	        
	        if (touch.phase == TouchPhase.Began)
			{
				touchBegan(touch.position, touch.fingerId);
			}
			
			if (touch.phase == TouchPhase.Moved)
			{
				// A finger that pressed empty space retries the hit test on each move, so sliding
				// onto a piece picks it up.
				if (!touches.ContainsKey(touch.fingerId))
				{
					touchBegan(touch.position, touch.fingerId);
				}
				GameObject movedOperator = (GameObject)touches[touch.fingerId];
				if (movedOperator != null)
				{
					movedOperator.GetComponent<scr_Operator>().touchMoved(touch.position);
				}
			}
		
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				GameObject operatorStart = (GameObject)touches[touch.fingerId];
				if (operatorStart != null)
				{
					operatorStart.GetComponent<scr_Operator>().touchEnded();
					touches.Remove(touch.fingerId);
				}
			}
		}
	}
	
	private void mouseInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
				touchBegan(Input.mousePosition, CLICK_ID);
		}
		
		// GetMouseButton is also true in the press frame; the ContainsKey check keeps touchBegan
		// from adding CLICK_ID twice, which Hashtable.Add would reject.
		if (Input.GetMouseButton(0))
		{
			if(!touches.ContainsKey(CLICK_ID))
			{
				touchBegan(Input.mousePosition, CLICK_ID);
			}
			GameObject operatorStart = (GameObject) touches[CLICK_ID];
			if (operatorStart != null)
			{
				operatorStart.GetComponent<scr_Operator>().touchMoved(Input.mousePosition);
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			GameObject operatorStart = (GameObject) touches[CLICK_ID];
			if (operatorStart != null)
			{
				operatorStart.GetComponent<scr_Operator>().touchEnded();
				touches.Remove(CLICK_ID);
			}
		}
	}
	
	private void touchBegan(Vector2 touchPosition, int id)
	{
		// The hit test uses world coordinates, but the operator receives the raw screen position
		// and converts it itself.
		Vector3 pos = Camera.main.ScreenToWorldPoint(touchPosition);
		Vector2 pos2d = new Vector2(pos.x, pos.y);
		
		Collider2D col = Physics2D.OverlapPoint (pos2d, mask);
		
		if(col != null && col.tag == "Operator")
		{
			touches.Add(id, col.gameObject);
			col.gameObject.GetComponent<scr_Operator>().touchBegan(touchPosition);
		}
	}
	
	public void disallowOperatorsMoves()
	{
		operatorsMoves = false;
	}
	
	public void allowOperatorsMoves()
	{
		operatorsMoves = true;
	}
}
