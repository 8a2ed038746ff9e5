/*
 * Flies the current player from their square to the target square with a helicopter setup attached
 * to the player. `ClimbLadder` builds one waypoint per square, turns off the `CharacterController`
 * and runs `AnimationStarter`. That coroutine scales the setup up, moves a helper transform point
 * by point, scales the setup down, ends the turn and destroys the setup. `CurvedTimeAnimator` runs
 * alongside `LadderClimbAnimation2` and feeds it through the shared fields `displacementRate` and
 * `distance`. The player is kept on the helper's forward ray, which starts on the vertical axis
 * through the world origin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HelicopterLadder : BaseLadder, ILadder
{	

	public AnimationCurve rateCurve;

	private bool isStart;
	private int currentWaypoint;
	private Transform ladderAnimationHelper;
	/// <summary>
	/// `displacementRate` and `distance` are written every frame by `CurvedTimeAnimator` and read
	/// every frame by `ClimbHelperAnimator`. `initDistance` and `maxDistance` are set once per
	/// climb in `LadderClimbAnimation2`.
	/// </summary>
	private float displacementRate;
	private float initDistance;
	private float maxDistance;
	private float distance;
	private List<Vector3> wayPoints = new List<Vector3>();

	/// <summary>
	/// The flight takes this many seconds per waypoint: 6 points give 3 s.
	/// </summary>
	private float eachStepAnimationTime = 0.5f;

    /// <summary>
    /// Both properties index the player's square list by the current and target stair numbers, so
    /// those numbers must be valid indices.
    /// </summary>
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
		base.setupPrefabName = "LaddersSetup/HelicopterLadderSetup";
		base.Awake ();
	}
	#endregion
	
	#region Implementation of ILadder

	/// <summary>
	/// The helper transform created here is reused for every climb on this component and is removed
	/// only by `Destroy`.
	/// </summary>
	public void InitializeLadder ()
	{
		setupObject = GameObject.Instantiate (setupPrefab, Vector3.zero, Quaternion.identity);
		ladderAnimationHelper = new GameObject ("HelicopterLadderHelper").transform;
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
		// The setup is parented to the player's `capReference` with a zero local offset, so it
		// moves with the player during the flight.
		setupObject.transform.SetParent (GameManager.Instance.currentPlayer.capReference);
		setupObject.transform.localPosition = Vector3.zero;
		setupObject.transform.localRotation = Quaternion.identity;

		CreateHelicopterPath1 ();
		Debug.Log ("SNL Target Pos : " + GameManager.Instance.currentPlayer.snlTargetPosition);
	}

	void CreateHelicopterPath()
	{
		wayPoints.Clear ();

		GameObject helper = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		helper.transform.position = GameManager.Instance.currentPlayer.transform.position;
		helper.transform.rotation = GameManager.Instance.currentPlayer.transform.rotation;
		Transform currenPos = helper.transform;
		wayPoints.Add (GameManager.Instance.currentPlayer.transform.position);
		helper = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		helper.transform.position = currenPos.position + (currenPos.right * 10f + currenPos.up * 10f + currenPos.forward * 15f);
		wayPoints.Add (helper.transform.position);

		//Player snl final position
		int playerindex = GameManager.Instance.turnCounter;
		Transform snlpos = GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.snlTargetPosition].differentStairPosParent [playerindex];

		helper = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		helper.transform.position = snlpos.position + (currenPos.right * 10f + currenPos.up * 10f + currenPos.forward * 15f);
		wayPoints.Add (helper.transform.position);
		helper = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		helper.transform.position = snlpos.position;
		wayPoints.Add (helper.transform.position);
		currentWaypoint = 1;
	}

	private void CreateHelicopterPath1()
	{
		// The points of an earlier climb on this same component are dropped first.
		wayPoints.Clear ();
		currentWaypoint = 1;
		int playerindex = GameManager.Instance.turnCounter;
		// The path has one point per square, both ends included. For squares 10 to 13 it holds the
		// player's own slot on 10, the middle points of 11 and 12 raised by 2, and the player's
		// slot on 13 raised by 0.1, which makes 4 points. If the current and target squares are
		// equal, there is one point and no segment is flown.
		for (int round = GameManager.Instance.currentPlayer.currentStairPosition; round <= GameManager.Instance.currentPlayer.snlTargetPosition; round++)
		{
			if (round == GameManager.Instance.currentPlayer.currentStairPosition)
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints [round].differentStairPosParent [playerindex].position);
			}
			else if (round == GameManager.Instance.currentPlayer.snlTargetPosition)
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints[round].differentStairPosParent[playerindex].position + Vector3.up * 0.1f);
			}
			else
			{
				wayPoints.Add (GameManager.Instance.currentPlayer.wayPoints [round].middlePoint.position + Vector3.up * 2f);
			}
		}
		// The `CharacterController` is turned off so that the direct transform writes during the
		// flight are not fought. `LadderClimbAnimation2` turns it back on.
		GameManager.Instance.currentPlayer.thisCharacterController.enabled = false;
		StartCoroutine (AnimationStarter ());
		PlayerControl.RaiseOnChangeCameraMode (CameraScenematic.CameraMode.HelicopterLadder);
	}

	/// <summary>
	/// At a rate of 2 per second this lasts about 0.5 s. It scales the setup from 0.05 to 1 through
	/// the shared `ladderClimbCurve`.
	/// </summary>
	IEnumerator FlapOn()
	{
		float rate = 2f;
		float i = 0f;
		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			setupObject.transform.localScale = Vector3.Lerp (Vector3.one * 0.05f, Vector3.one, LadderController.instance.ladderClimbCurve.Evaluate (i));
			yield return 0;
		}
	}
	IEnumerator FlapOff()
	{
		float rate = 2f;
		float i = 0f;
		while (i < 1f)
		{
			i += rate * Time.deltaTime;
			setupObject.transform.localScale = Vector3.Lerp (Vector3.one , Vector3.one * 0.05f, LadderController.instance.ladderClimbCurve.Evaluate (i));
			yield return 0;
		}
	}

	/// <summary>
	/// `FlapOn`, the climb and `FlapOff` run one after another, and `CurvedTimeAnimator` is started
	/// without waiting so that it runs during the climb. The turn is raised 0.5 s after `FlapOff`,
	/// and only then is the setup destroyed.
	/// </summary>
	IEnumerator AnimationStarter()
	{
		yield return StartCoroutine (FlapOn ());
		StartCoroutine (CurvedTimeAnimator ());
		yield return StartCoroutine (LadderClimbAnimation2 ());
		yield return StartCoroutine (FlapOff ());
		yield return new WaitForSeconds (0.5f);
		PlayerControl.RaiseTurnOver ();
		GameObject.Destroy (setupObject);
	}
	IEnumerator LadderClimbAnimation2()
	{
		// The helper starts on the world Y axis at the first point's height and faces outward
		// toward that point.
		ladderAnimationHelper.position = new Vector3 (0f, wayPoints [0].y, 0f);
		ladderAnimationHelper.rotation = Quaternion.LookRotation ((wayPoints [0] - ladderAnimationHelper.position).normalized);

		// Both points have the same height, so `initDistance` is the horizontal radius `r`, and
		// `maxDistance` is the distance to a point 8 units higher. With `r` = 6 these are 6 and
		// 10.
		initDistance = Vector3.Distance (ladderAnimationHelper.position, wayPoints [0]);
		maxDistance = Vector3.Distance (ladderAnimationHelper.position, wayPoints [0] + Vector3.up * 8f);

		GameManager.Instance.currentPlayer.ChangeAnimatorState (PlayerAnimator.AnimatorState.FlyTake);

		int iter = 1;
		while (iter < wayPoints.Count)
		{
			// The landing state is set before the last segment starts, not after it ends.
			if (iter == wayPoints.Count - 1)
			{
				GameManager.Instance.currentPlayer.ChangeAnimatorState (PlayerAnimator.AnimatorState.FlyLand);
			}
			yield return StartCoroutine (ClimbHelperAnimator (iter));
			iter++;
		}

		// The controller is turned back on as soon as the last point is reached. The 2 s wait then
		// delays `FlapOff`.
		GameManager.Instance.currentPlayer.thisCharacterController.enabled = true;
		yield return new WaitForSeconds (2f);
	}
	/// <summary>
	/// Progress `i` moves by `displacementRate` each frame, not by time, so the pace comes from
	/// `CurvedTimeAnimator`. After that coroutine ends, the last rate keeps being used.
	/// </summary>
	IEnumerator ClimbHelperAnimator(int iter)
	{
		float i = 0;
		Vector3 initPos = ladderAnimationHelper.position;
		Vector3 targetPoint = wayPoints[iter];
		Vector3 targetPosition = ladderAnimationHelper.position; 
		targetPosition.y = targetPoint.y;
		Quaternion initRot = ladderAnimationHelper.rotation;
		Quaternion targetRot = Quaternion.LookRotation ((wayPoints [iter] - new Vector3(0f, wayPoints[iter].y + distance * 8f, 0f)).normalized);
		float initZDepth = Vector3.Distance (ladderAnimationHelper.position, GameManager.Instance.currentPlayer.thisTransform.position);
		float zDepth = Vector3.Distance (new Vector3 (0f, wayPoints [iter].y, 0f), wayPoints [iter]);

		Vector3 prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
		while (i < 1f)
		{
			i += displacementRate;
			//ladder animation helper
			targetPosition.y = targetPoint.y + distance * 8f;
			// The helper rises by `distance` × 8 above the point, and the player is eased toward a
			// spot on the helper's forward ray. That spot lies between `initDistance` and
			// `maxDistance` from the axis.
			ladderAnimationHelper.position = Vector3.Lerp (initPos, targetPosition, i);
			targetRot = Quaternion.LookRotation ((wayPoints [iter] - new Vector3(0f, wayPoints[iter].y + distance * 8f, 0f)).normalized);
			ladderAnimationHelper.rotation = Quaternion.Lerp (initRot, targetRot, i);

			//player forward pos
			GameManager.Instance.currentPlayer.thisTransform.position = Vector3.Lerp (GameManager.Instance.currentPlayer.thisTransform.position, ladderAnimationHelper.position + ladderAnimationHelper.forward * Mathf.Lerp(initDistance, maxDistance, distance), Time.deltaTime * 10f);

			//player rotation
			Vector3 toRot = GameManager.Instance.currentPlayer.thisTransform.position - new Vector3 (prevPos.x, GameManager.Instance.currentPlayer.thisTransform.position.y, prevPos.z);

			// The player turns toward the horizontal movement since the last frame, eased at 15 ×
			// deltaTime.
			GameManager.Instance.currentPlayer.thisTransform.rotation = Quaternion.Lerp (GameManager.Instance.currentPlayer.thisTransform.rotation, Quaternion.LookRotation (toRot), Time.deltaTime * 15f);
			prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
			yield return 0;
		}
	}

	/// <summary>
	/// The run lasts `wayPoints.Count` × 0.5 s. With 4 points, `rate` is 0.5 per second, so `i`
	/// goes from 0 to 1 in 2 s. Each frame's `displacementRate` is the change in
	/// `ladderClimbCurve(i)` × 4.
	/// </summary>
	IEnumerator CurvedTimeAnimator()
	{
		float i = 0;
		float totalStairsToClimb = wayPoints.Count;
		float totalAnimationTime = totalStairsToClimb * eachStepAnimationTime;
		float rate = 1f / totalAnimationTime;

		float prevDisplace = 0f;
		float currDisplace = 0f;


		Vector3 toAngles = new Vector3 (50f, 0f, 0f);

		while (i < 1f)
		{
			i += rate * Time.deltaTime;

			distance = LadderController.instance.ladderDistanceCurve.Evaluate (i);

			currDisplace = LadderController.instance.ladderClimbCurve.Evaluate (i) * totalStairsToClimb;

			// The tilt reaches the full 50° on X once `distance` reaches 1/3, because
			// `Vector3.Lerp` clamps its factor.
			GameManager.Instance.currentPlayer.climbController.transform.localEulerAngles = Vector3.Lerp(Vector3.zero, toAngles, distance * 3f);
			displacementRate = Mathf.Abs (currDisplace - prevDisplace);
			prevDisplace = currDisplace;
			yield return 0;
		}

		// The tilt is cleared only when this coroutine ends.
		GameManager.Instance.currentPlayer.climbController.transform.localEulerAngles = Vector3.zero;
	}

	#endregion
}
