/*
 * Flies the current player from their square to the target square on a magic carpet. `ClimbLadder`
 * builds a waypoint every 9 squares and brings the carpet in from the side. A jump then starts the
 * flight, during which `CurvedTimeAnimator` feeds `displacementRate` to `ClimbHelperAnimator`
 * segment by segment. `FlyCarpetBack` then sends the carpet away, and `AfterCarpetEvents` turns
 * the `CharacterController` back on, waits for landing, ends the turn and destroys the carpet. The
 * helper transform moves on the world Y axis, and the player is placed along its forward ray.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MagicCarpetLadder : BaseLadder, ILadder
{
	public AnimationCurve rateCurve;

	private bool isStart;
	private int currentWaypoint;
	private Transform ladderAnimationHelper;
	private float displacementRate;
	private List<Vector3> wayPoints = new List<Vector3>();
	/// <summary>
	/// The flight takes 4 s per waypoint: 4 points give 16 s.
	/// </summary>
	private float eachStepAnimationTime = 4f;

    public Transform CurrentStairsPosition 
	{
		get 
		{
			return GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.currentStairPosition].middlePoint.transform;
		}
	}

	public Transform TargetStairsPosition 
	{
		get 
		{
			return GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.snlTargetPosition].middlePoint.transform;
		}
	}

	#region Implementation of BaseLadder

	public override void Awake ()
	{
		base.setupPrefabName = "LaddersSetup/MagicCarpet";
		base.Awake ();
	}

	#endregion

	#region Implementation of ILadder

	public void InitializeLadder ()
	{
		setupObject = GameObject.Instantiate (setupPrefab, Vector3.zero, Quaternion.identity);
		ladderAnimationHelper = new GameObject ("MagicCarpetHelper").transform;
	}

	public void ClimbLadder ()
	{
		InitializeLadderFixtures ();

	}

	public void Destroy ()
	{

		GameObject.Destroy (ladderAnimationHelper.gameObject);
		GameObject.Destroy (setupObject);
	}

	#endregion

	#region Private Methods

	void InitializeLadderFixtures ()
	{
		setupObject.transform.SetParent (GameManager.Instance.currentPlayer.thisTransform);
		// The carpet is attached 1.25 units above the player's origin. `BringCarpetToPlayer` then
		// overrides its position every frame while it flies in.
		setupObject.transform.localPosition = new Vector3 (0f, 1.25f, 0f);
		setupObject.transform.localRotation = Quaternion.identity;

		CreateMagicCarpetPath ();
		Debug.Log ("SNL Target Pos : " + GameManager.Instance.currentPlayer.snlTargetPosition);
	}

	private void CreateMagicCarpetPath()
	{
		// The points of an earlier flight on this same component are dropped first.
		wayPoints.Clear ();
		currentWaypoint = 1;
		int playerindex = GameManager.Instance.turnCounter;
		// The loop adds 1 and `round += 8` adds 8, so points are 9 squares apart. For example, going
		// from 10 to 30 visits 10, 19 and 28, and then the target is added.
		for (int round = GameManager.Instance.currentPlayer.currentStairPosition; round <= GameManager.Instance.currentPlayer.snlTargetPosition; round++)
		{
			if (round == GameManager.Instance.currentPlayer.currentStairPosition)
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints [round].differentStairPosParent [playerindex].position);
			}
			else if (round == GameManager.Instance.currentPlayer.snlTargetPosition)
			{
				// This branch runs only when the target is exactly a multiple of 9 squares ahead;
				// the check below then leaves the target out, so it is not added twice.
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints[round].differentStairPosParent[playerindex].position + Vector3.up * 2f);
			}
			else
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints [round].middlePoint.position + Vector3.up * 8f);
			}
			round += 8;
			// Once the step passes the target, the last point is always the target square, 2 units
			// up, unless this round just added it.
			if (round > GameManager.Instance.currentPlayer.snlTargetPosition && round - 8 != GameManager.Instance.currentPlayer.snlTargetPosition)
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.snlTargetPosition].differentStairPosParent[playerindex].position + Vector3.up * 2f);
			}
		}

		// The flight is not started here. `JumpPlayer` starts it after the carpet arrives.
		StartCoroutine (BringCarpetToPlayer ());
	}

	/// <summary>
	/// At a rate of 0.25 per second the carpet glides in over 4 s. It starts 25 units up and 50
	/// units to the player's right and ends 0.2 units above the player.
	/// </summary>
	IEnumerator BringCarpetToPlayer()
	{
		float rate = 0.25f;
		float i = 0f;
		Vector3 from = GameManager.Instance.currentPlayer.thisTransform.position + Vector3.up * 25f + GameManager.Instance.currentPlayer.thisTransform.right * 50f;
		Vector3 to = GameManager.Instance.currentPlayer.thisTransform.position + Vector3.up * 0.2f;
		AnimationCurve curve = AnimationCurve.EaseInOut (0f, 0f, 1f, 1f);

		// The jump waits 3.5 s, so it begins just before the carpet's 4 s approach ends.
		StartCoroutine (JumpPlayer (true));

		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			setupObject.transform.position = Vector3.Lerp (from, to, curve.Evaluate(i));
			yield return 0;
		}
	}

	/// <summary>
	/// The carpet is detached and flies 50 units to the player's right over 1.5 s.
	/// `AfterCarpetEvents` runs at the same time.
	/// </summary>
	IEnumerator FlyCarpetBack()
	{
		float rate = 1f / 1.5f;
		float i = 0f;
		setupObject.transform.parent = null;
		Vector3 to = GameManager.Instance.currentPlayer.thisTransform.position + GameManager.Instance.currentPlayer.thisTransform.right * 50f;
		Vector3 from = setupObject.transform.position;
		AnimationCurve curve = AnimationCurve.EaseInOut (0f, 0f, 1f, 1f);

		StartCoroutine (AfterCarpetEvents());

		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			setupObject.transform.position = Vector3.Lerp (from, to, curve.Evaluate (i));
			yield return 0;
		}
	}

	/// <summary>
	/// The upward step falls from 0.05 to 0 over about 0.35 s. The coroutine then waits until the
	/// controller reports the player grounded, plus 0.5 s, before it mounts the player.
	/// </summary>
	IEnumerator JumpPlayer(bool isStart = true)
	{
		yield return new WaitForSeconds (3.5f);

		float rate = 1f / 0.35f;
		float i = 0f;

		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			GameManager.Instance.currentPlayer.thisCharacterController.Move (Vector3.up * (0.05f - 0.05f * i));
			yield return 0;
		}
		while (!GameManager.Instance.currentPlayer.thisCharacterController.isGrounded)
		{
			yield return 0;
		}
		yield return new WaitForSeconds (0.5f);
		if (isStart)
		{
			// The controller is turned off and the carpet is re-parented before the flight
			// coroutines start, so the transform writes are not fought.
			GameManager.Instance.currentPlayer.thisCharacterController.enabled = false;
			setupObject.transform.SetParent (GameManager.Instance.currentPlayer.thisTransform);
			StartCoroutine (CurvedTimeAnimator ());
			StartCoroutine (LadderClimbAnimation2 ());
			PlayerControl.RaiseOnChangeCameraMode (CameraScenematic.CameraMode.HelicopterLadder);
		}
	}

	/// <summary>
	/// The carpet is destroyed at least 1.75 s after the fly-off starts, so the 1.5 s fly-off
	/// finishes first.
	/// </summary>
	IEnumerator AfterCarpetEvents()
	{
		yield return new WaitForSeconds (0.25f);
		GameManager.Instance.currentPlayer.GetComponent<CharacterController> ().enabled = true;
		while (!GameManager.Instance.currentPlayer.thisCharacterController.isGrounded)
		{
			yield return 0;
		}
		yield return new WaitForSeconds (1.5f);
		PlayerControl.RaiseTurnOver ();
		GameObject.Destroy (setupObject);
	}

	/// <summary>
	/// The segments run one after another. `FlyCarpetBack` starts only after the last point is
	/// reached.
	/// </summary>
	IEnumerator LadderClimbAnimation2()
	{
		ladderAnimationHelper.position = new Vector3 (0f, wayPoints [0].y, 0f);
		ladderAnimationHelper.rotation = Quaternion.LookRotation ((wayPoints [0] - ladderAnimationHelper.position).normalized);

		int iter = 1;
		while (iter < wayPoints.Count)
		{
			
			yield return StartCoroutine (ClimbHelperAnimator (iter));
			iter++;
		}
		StartCoroutine (FlyCarpetBack ());
	}

	/// <summary>
	/// Unlike the helicopter flight, the player is set straight onto the helper's ray with no
	/// easing. The radius moves from the current one to the target point's radius as `i` goes from
	/// 0 to 1.
	/// </summary>
	IEnumerator ClimbHelperAnimator(int iter)
	{
		float i = 0;
		Vector3 initPos = ladderAnimationHelper.position;
		Vector3 targetPoint = wayPoints[iter];
		Vector3 targetPosition = ladderAnimationHelper.position; 
		targetPosition.y = targetPoint.y;
		Quaternion initRot = ladderAnimationHelper.rotation;
		// The target rotation faces horizontally from the Y axis toward the waypoint.
		Quaternion targetRot = Quaternion.LookRotation ((wayPoints [iter] - new Vector3(0f, wayPoints[iter].y, 0f)).normalized);
		float initZDepth = Vector3.Distance (ladderAnimationHelper.position, GameManager.Instance.currentPlayer.thisTransform.position);
		float zDepth = Vector3.Distance (new Vector3 (0f, wayPoints [iter].y, 0f), wayPoints [iter]);

		Vector3 prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
		while (i < 1f)
		{
			i += displacementRate;

			//ladder animation helper
			ladderAnimationHelper.position = Vector3.Lerp (initPos, targetPosition, i);
			ladderAnimationHelper.rotation = Quaternion.Lerp (initRot, targetRot, i);

			//player forward pos
			GameManager.Instance.currentPlayer.thisTransform.position = ladderAnimationHelper.position + ladderAnimationHelper.forward * Mathf.Lerp(initZDepth, zDepth, i);

			//player rotation
			Vector3 toRot = GameManager.Instance.currentPlayer.thisTransform.position - new Vector3 (prevPos.x, GameManager.Instance.currentPlayer.thisTransform.position.y, prevPos.z);

			GameManager.Instance.currentPlayer.thisTransform.rotation = Quaternion.Lerp (GameManager.Instance.currentPlayer.thisTransform.rotation, Quaternion.LookRotation (toRot), Time.deltaTime * 15f);
			prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
			yield return 0;
		}
	}

	/// <summary>
	/// A fresh ease curve is built on every call. It rises to 0.98, with extra keys at 0.25, 0.5
	/// and 0.75. With 4 points it runs for 16 s, and the total advance is 0.98 × 4 = 3.92 units
	/// across 3 segments.
	/// </summary>
	IEnumerator CurvedTimeAnimator()
	{
		float i = 0;
		float totalStairsToClimb = wayPoints.Count;
		float totalAnimationTime = totalStairsToClimb * eachStepAnimationTime;
		Debug.Log ("Total time : " + totalAnimationTime);
		float rate = 1f / totalAnimationTime;
		rateCurve = AnimationCurve.EaseInOut (0f, 0f, 1f, 0.98f);

		float prevDisplace = 0f;
		float currDisplace = 0f;

		rateCurve.AddKey (0.5f, 0.5f);
		rateCurve.AddKey (0.25f, 0.15f);
		rateCurve.AddKey (0.75f, 0.75f);

		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			currDisplace = rateCurve.Evaluate (i) * totalStairsToClimb;
			// The absolute change per frame becomes the progress step that `ClimbHelperAnimator`
			// reads. After this loop ends, the last value stays in use.
			displacementRate = Mathf.Abs (currDisplace - prevDisplace);
			prevDisplace = currDisplace;
			yield return 0;
		}
	}
	#endregion
}
