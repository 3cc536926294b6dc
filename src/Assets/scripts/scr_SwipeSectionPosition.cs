/*
 * Places this section at position times twice the world x of the screen's right edge, the same
 * step scr_Swipe scrolls by.
 */
using UnityEngine;

public class scr_SwipeSectionPosition : MonoBehaviour {

	public int position;

		void Start () {
				Vector2 screenSize = new Vector2 (Screen.width, 0);
				screenSize = Camera.main.ScreenToWorldPoint (screenSize);
				
				transform.position = new Vector3 ((screenSize.x * 2) * position, 0, 0);
		}

		void Update () {
	
		}

		public int getPosition ()
		{
				return position;
		}
}
