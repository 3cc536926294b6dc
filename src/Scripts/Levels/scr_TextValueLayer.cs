/*
 * Puts this renderer on the Operators sorting layer at start, then every frame sets its z one unit
 * below its parent's z, which replaces any z set through setZ.
 */
using UnityEngine;

public class scr_TextValueLayer : MonoBehaviour {
	
	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Operators";
	}
	
	void Update () {
		float z = transform.parent.GetComponent<Transform>().position.z;
		Vector3 pos = transform.position;
		pos.z = z - 1;
		transform.position = pos;
	}

	public void setSortingLayer (string name) {
		GetComponent<Renderer>().sortingLayerName = name;
	}

	public void setZ (int z) {
		Vector3 pos = gameObject.transform.position;
		pos.z = z;
		gameObject.transform.position = pos;
	}
}
