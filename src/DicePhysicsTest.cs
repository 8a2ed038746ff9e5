/*
 * Each frame moves this object along the camera ray under the mouse; ApplyForce, when called,
 * turns a left-button drag into an impulse.
 */
using UnityEngine;

public class DicePhysicsTest : MonoBehaviour {
	public Camera  mainCam;
	Vector3 dragStartVector;
	Vector3 dragStopVector;

	void Start(){

	}

	void Update(){
		MoveOnMouse ();
	}

	public void ApplyForce(){
		if(Input.GetMouseButtonDown(0)){
			dragStartVector = Input.mousePosition;
			// ScreenToWorldPoint takes z as distance from the camera, so both drag ends lie 34
			// units out.
			dragStartVector.z = 34f;
			dragStartVector = mainCam.ScreenToWorldPoint(dragStartVector);
		}else if(Input.GetMouseButtonUp(0)){
			dragStopVector = Input.mousePosition;
			dragStopVector.z = 34f;
			dragStopVector = mainCam.ScreenToWorldPoint(dragStopVector);

			// Normalized direction times distance equals the drag vector, so the impulse is five
			// times the drag.
			Vector3 direction = (dragStopVector - dragStartVector).normalized * Vector3.Distance(dragStopVector, dragStartVector) * 5;
			rigidbody.AddForce(direction, ForceMode.Impulse);
		}
	}

	public void MoveOnMouse(){
		Vector3 mousePos = mainCam.ScreenToViewportPoint(Input.mousePosition);
		
		Ray ray = mainCam.ViewportPointToRay(mousePos);

		dragStopVector = ray.origin + ray.direction.normalized * 500f;

		Debug.DrawRay(ray.origin, ray.direction * 500f, Color.red, 1f,true);

		// Viewport y runs 0 to 1, so y*40 spans 0 to 40 and the clamp lifts it to 20: below
		// mid-screen stays 20 units out, the top edge 40.
		transform.position = mainCam.transform.position + ray.direction * Mathf.Clamp((mousePos.y * 40f),20f,50f);

	}
}
