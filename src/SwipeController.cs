/*
 * Turns a mouse drag, read each frame from button down to button up, into static swipe events
 * carrying the drag length in pixels and its duration in seconds. Only the left and right events
 * are raised here. A drag counts when its normalized vector lies within 30 degrees of the x axis.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour {

	public delegate void SwipeAction(float magnitude, float time);
	public static event SwipeAction OnSwipeRight;
	public static event SwipeAction OnSwipeLeft;
	public static event SwipeAction OnSwipeUp;
	public static event SwipeAction OnSwipeDown;

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;

	private float startTime;
	private float timeDifference;

	private float timeCount;

	void Update(){
		Swipe ();
	}

	public void Swipe(){
		if (Input.GetMouseButtonDown (0)) {
			startTime = Time.time;
			firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}

		if (Input.GetMouseButtonUp (0)) {
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			// Duration is measured from the button-down time, so it covers the whole hold.
			timeDifference = Time.time - startTime;

			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

			currentSwipe.Normalize();

			if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
				if(OnSwipeLeft != null){
					// The event is passed the swipe's length and how long it took.
					OnSwipeLeft(Vector2.Distance(firstPressPos, secondPressPos), timeDifference);
				}
			}
			if(currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
				if(OnSwipeRight != null){
					OnSwipeRight(Vector2.Distance(firstPressPos, secondPressPos), timeDifference);
				}
			}
		}
		timeCount += Time.deltaTime;
	}
}
