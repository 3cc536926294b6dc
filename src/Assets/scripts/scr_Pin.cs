/*
 * Lets one pin of an operator find the dot under it and link to it. getCollidingDot tests the
 * pin's world position against the 2D collider of each object tagged Dot and returns the first
 * match, or null. attachToDot and deattachFromDot keep the linked dot here and tell that dot's
 * scr_Dot about the pin's parent operator.
 */
using UnityEngine;

/**
 * One pin of an operator. The dot under the pin is the one the operator connects to.
 */
public class scr_Pin : MonoBehaviour
{
	private GameObject connectedDot;

	public GameObject getCollidingDot()
	{
		foreach (GameObject dot in GameObject.FindGameObjectsWithTag("Dot"))
		{
			if (dot.GetComponent<Collider2D>().OverlapPoint(transform.position))
			{
				return dot;
			}
		}
		return null;
	}

	public bool isConnectReady()
	{
		return getCollidingDot() != null;
	}

	public float getConnectionDistance()
	{
		GameObject dot = getCollidingDot();
		if (dot == null)
		{
			// With no dot under the pin the distance is float.MaxValue, so a pin without a dot
			// ranks after any pin that has one.
			return float.MaxValue;
		}
		return Vector2.Distance(transform.position, dot.transform.position);
	}

	public void attachToDot(GameObject dot)
	{
		connectedDot = dot;
		dot.GetComponent<scr_Dot>().attachOperator(transform.parent.gameObject);
	}

	public GameObject getConnectedDot()
	{
		return connectedDot;
	}

	public void deattachFromDot()
	{
		connectedDot.GetComponent<scr_Dot>().deattachOperator();
		connectedDot.GetComponent<scr_Dot>().removeLastLabel();
		connectedDot = null;
	}

	public bool isTopOnDot()
	{
		return connectedDot.GetComponent<scr_Dot>().isUpperOperator(transform.parent.gameObject);
	}
}
