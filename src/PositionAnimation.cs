/*
 * Loops a UI element back and forth by distanceAmount on either side of its starting anchored
 * position, following animationCurve once every animationTime seconds, and puts it back at the
 * start when disabled.
 */
using UnityEngine;

public class PositionAnimation : MonoBehaviour {

	public RectTransform thisImageRectTransform;
	public AnimationCurve animationCurve;
	public float animationTime;
	public Vector2 distanceAmount;

	float rate;
	float animationValue;
	Vector2 inititalPosition;
	Vector2 toPosition;
	Vector3 fromPosition;

	void Awake(){
		thisImageRectTransform = GetComponent<RectTransform> ();
		inititalPosition = thisImageRectTransform.anchoredPosition;
		// E.g. a start of (0,0) with distanceAmount (0,20) sweeps between (0,-20) and (0,20).
		fromPosition = inititalPosition - distanceAmount;
		toPosition = inititalPosition + distanceAmount;
		rate = 1.0f / animationTime;
	}
	void OnEnable(){
		animationValue = 0;
	}
	void OnDisable(){
		// Restoring here leaves the element at rest while hidden; OnEnable restarts the cycle from
		// 0.
		thisImageRectTransform.anchoredPosition = inititalPosition;
	}
	void Update () {
		animationValue = animationValue + Time.deltaTime*rate;
		thisImageRectTransform.anchoredPosition = Vector2.Lerp (fromPosition, toPosition, animationCurve.Evaluate(animationValue));
		if (animationValue > 1f) {
			animationValue = 0;
		}
	}
}
