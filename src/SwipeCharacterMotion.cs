/*
 * Spins this object about its up axis from touch input. Dragging turns it directly, and a quick
 * flick leaves it spinning, slowing to a stop over smoothTime.
 */
using UnityEngine;

public class SwipeCharacterMotion : MonoBehaviour {

	private Vector3 axis = Vector3.up;

	public float smoothTime = 0.8f;
	public float lerpControlerValue = 7f;

	private Vector2 startPos;
	private Vector2 direction;
	private bool directionChosen;
	private float distance;

	private float startTime;
	private float timeDifference;
	private float lerpSpeed;
	private float directionX;
	private float yVelocity;

	void Update(){
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch (0);
			switch (t.phase) {
			case TouchPhase.Began:
				startPos = t.position;
				directionChosen = false;
				startTime = Time.time;
				break;
			case TouchPhase.Stationary:
				startPos = t.position;
				break;
			case TouchPhase.Moved:
				float speed = t.deltaPosition.x * 5;			
				transform.Rotate (axis, -speed);
				break;
			case TouchPhase.Ended:
				timeDifference = Time.time - startTime;
				if(Vector2.Distance(startPos, t.position) < 0.5f || timeDifference > 1.5f)
					break;
				directionChosen = true;
				directionX = t.position.x - startPos.x;
				// Fling speed is horizontal pixels per second divided by 7, in degrees per frame:
				// 300 px in 0.5 s gives about 86, and the result is clamped to ±100. A touch
				// moving under 0.5 px or held over 1.5 s gives no fling.
				lerpSpeed = directionX / timeDifference / lerpControlerValue;				
				break;
			}
		}

		lerpSpeed = Mathf.Clamp (lerpSpeed, -100f, 100f);
		if (directionChosen) {
			lerpSpeed = Mathf.SmoothDamp(lerpSpeed, 0, ref yVelocity, smoothTime);
			transform.Rotate (axis, -lerpSpeed);
		}
	}
}
