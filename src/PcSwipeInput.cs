/*
 * Classifies a mouse drag, from button down to button up, as up, down, left or right, and logs the
 * result. Swipe must be called every frame to catch both events.
 */
using UnityEngine;

public class PcSwipeInput : MonoBehaviour {

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;

	public void Swipe(){
		if (Input.GetMouseButtonDown (0)) {
			firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}

		if (Input.GetMouseButtonUp (0)) {
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

			currentSwipe.Normalize();

			// After normalizing, the other axis must be under 0.5, so only drags within 30 degrees
			// of an axis log. A 45-degree drag or a click with no movement logs nothing.
			if(currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
				Debug.Log("up swipe");
			}
			if(currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
				Debug.Log("down swipe");
			}
			if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
				Debug.Log("left swipe");
			}
			if(currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
				Debug.Log("right swipe");
			}
		}
	}
}
