/*
 * Slowly turns a die toward a random orientation that changes every randomTimeInterval seconds;
 * once its local z is below -1400, a held left-mouse drag spins it with rigidbody torque instead.
 */
using UnityEngine;

public class RandomRotation : DiceRotate {
	
	public float randomTimeInterval;
	public DiceType typeOfDice;
	public Camera uiCam;
	float timeInterval;
	Vector3 randomRotation;
	
	Transform thisTransform;
	Vector3 prevInput = Vector3.zero;
	
	void Awake () {
		thisTransform = transform;
	}
	
	void Update () {
		// timeInterval starts at zero, so the first frame picks a target; that frame does no
		// turning.
		if (timeInterval < Time.time) {
			// The integer overload gives a whole degree from 0 to 359, reused on all three axes.
			float x = Random.Range(0,360);
			randomRotation = new Vector3(x, x, x);
			timeInterval = Time.time + randomTimeInterval;
		}
		else {
			if(thisTransform.localPosition.z < -1400f) {
				MoveAround();
			}
			else {
				// At 60 fps the factor is about 0.0017, so each frame closes only a tiny part of
				// the gap.
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(randomRotation),Time.deltaTime * 0.1f);
			}
		}
	}
	
	public void MoveAround() {
		if(Input.GetMouseButton(0)) {
			Vector3 currentInput = uiCam.ScreenToViewportPoint(Input.mousePosition);
			rigidbody.AddTorque(-Vector3.up * Input.GetAxis("Mouse X") * 50f, ForceMode.Acceleration);
			rigidbody.AddTorque(Vector3.right * Input.GetAxis("Mouse Y") * 50f, ForceMode.Acceleration);
		}
	}
}
