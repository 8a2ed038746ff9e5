/*
 * Pressing S starts two coroutines together: DiffTest writes each frame's absolute curve change,
 * scaled by totalCount, into disRate, while Controller runs Each totalCount times in a row, each
 * pass stepping by the current disRate. Both log their stopwatch time.
 */
using UnityEngine;
using System.Collections;

public class CyrveTest : MonoBehaviour {
	public AnimationCurve curve;
	public float disRate;
	public float eachTime=.5f;
	public float totalCount=5;

	void Update () {
		if (Input.GetKeyDown (KeyCode.S)) {
			StartCoroutine(DiffTest());
			StartCoroutine(Controller());
		}
	}

	/// <summary>
	/// not actual processing.
	/// </summary>
	IEnumerator DiffTest(){
		// With eachTime 0.5 and totalCount 5, rate is 0.4, so i reaches 1 after about 2.5 seconds
		// of summed frame time.
		float rate = 1 / (eachTime*totalCount);
		float i = 0.0f;
		float total1 = 0f;
		float prev = 0;

		System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch ();
		sw.Start ();
		while (i<1f) {
			i += rate*Time.deltaTime;
			float curr = curve.Evaluate (i)*totalCount;
			float diff = Mathf.Abs (curr - prev);
			disRate = diff;
			prev = curr;
			total1 += diff;
			yield return new WaitForEndOfFrame();
		}
		sw.Stop ();
		Debug.Log ("Total val : " + total1 + " at Total Time :" + sw.Elapsed.TotalSeconds);
	}

	/// <summary>
	/// actual control
	/// </summary>
	/// <returns>The controller.</returns>
	IEnumerator Controller(){

		System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch ();
		sw.Start ();
		int i = 0;
		while (i<totalCount) {
			yield return StartCoroutine(Each());
			i++;
		}
		sw.Stop ();
		Debug.Log ("Last Time : " + sw.Elapsed.TotalSeconds);
	}

	IEnumerator Each(){
		float i = 0;
		while (i < 1f) {
			// The step comes from DiffTest's latest disRate; while it is 0, i does not advance.
			i += disRate;
			yield return new WaitForEndOfFrame ();
		}
	}
}
