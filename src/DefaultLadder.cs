/*
 * Runs the default ladder climb: it spawns a setup prefab, places its ladder at the current
 * player, opens it through an Animator, and then moves the camera and the player up to the target
 * square. `ClimbLadder` starts `_ClimbLadder`, which waits for `LadderAnimationControl` to report
 * the ladder open and then hands over to `WaitForLadder`. That coroutine polls the camera's
 * waypoint. Near the target it calls `AfterLadderAnimation`, which snaps the player to the target
 * and starts `PlayerDown`. `PlayerDown` closes the ladder, hides it and ends the turn.
 * `InitializeLadder` must run before `ClimbLadder`, because the climb reads the fixtures it finds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DefaultLadder : BaseLadder, ILadder
{
	public GameObject ladder;
	public GameObject ladderParticles;
	public Animator ladderAnimator;

	#region Implementation of BaseLadder

	/// <summary>
	/// The prefab path is assigned before the base `Awake` call, so that call already has this
	/// ladder's path.
	/// </summary>
	public override void Awake ()
	{
		base.setupPrefabName = "LaddersSetup/DefaultLadderSetup";
		base.Awake ();
	}
	#endregion

	#region Implementation of ILadder

	/// <summary>
	/// Each call spawns a fresh setup at the world origin and looks up its children again.
	/// `Destroy` removes only `setupObject`.
	/// </summary>
	public void InitializeLadder ()
	{
		setupObject = GameObject.Instantiate (setupPrefab, Vector3.zero, Quaternion.identity);

		InitializeLadderFixtures ();
	}

	public void ClimbLadder ()
	{
		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.LadderScene;

		SoundManager.soundInstance.PlayBeginOfEnd ();
		StartCoroutine (_ClimbLadder (2f));
	}

	public void Destroy ()
	{
		GameObject.Destroy (setupObject);
	}

	#endregion

	#region Private Methods

	void InitializeLadderFixtures ()
	{
		ladder = setupObject.transform.FindChild ("Ladder Particles").gameObject;
		ladderParticles = setupObject.transform.FindChild ("LadderParts").gameObject;

		// `LadderDown` and `LadderUp` send their triggers to the Animator on the "HelixBase"
		// child, and `_ClimbLadder` waits on the state this Animator drives.
		ladderAnimator = ladder.transform.FindChild ("HelixBase").GetComponent<Animator> ();
	}

	public void SetLadderPosition ()
	{
		ladder.transform.position = GameManager.Instance.currentPlayer.thisTransform.position;
	}

	public void LadderDown ()
	{
		ladderAnimator.SetTrigger ("isOpen");
	}

	public void LadderUp ()
	{
		ladderAnimator.SetTrigger ("isClose");
	}

	public void SetLadderCamState ()
	{
		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.TowerScenematics;
		CameraScenematic.instance.targetWayPointCam = GameManager.Instance.currentPlayer.snlTargetPosition;
		CameraScenematic.instance.wayPointCam = GameManager.Instance.currentPlayer.currentStairPosition;
	}

	public void PlayLadderInSounds ()
	{
		SoundManager.soundInstance.LadderMoveEffects (ladder.transform);
		SoundManager.soundInstance.LadderSparkLoop (ladder.transform);
		SoundManager.soundInstance.TeleportLoop (ladder.transform);
	}

	public void AfterSnakeOrLadder ()
	{
		PlayerControl.RaiseTurnOver ();
	}

	public void AfterLadderAnimation ()
	{
		GameManager.Instance.currentPlayer.SetPositionAtTarget (0.5f);
		ladder.transform.position = GameManager.Instance.currentPlayer.thisTransform.position;
		StartCoroutine (PlayerDown ());
	}

	/// <summary>
	/// The order matters: the ladder is moved to the player before it is shown, and the climb
	/// trigger and the camera change wait until the open animation has finished.
	/// </summary>
	IEnumerator _ClimbLadder(float time)
	{
		bool isLadderCall = false;

		SetLadderPosition ();
		ladder.SetActive (true);
		SoundManager.soundInstance.LadderStartEndSpark (ladder.transform);
		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.LadderScene;
			
		ladderParticles.SetActive (true);
		LadderDown ();

		SoundManager.soundInstance.PlayFuturisticBoom (ladder.transform);
		// This polls once per frame until `LadderAnimationControl` reports the ladder open, so the
		// player never starts climbing a closed ladder.
		while (!LadderAnimationControl.Instance.isOpen) {
			yield return 0;
		}
		GameManager.Instance.currentPlayer.thisAnimator.SetTrigger ("Climb");
		SetLadderCamState ();
		PlayLadderInSounds ();

		yield return StartCoroutine (WaitForLadder (isLadderCall));
		{
            yield return new WaitForEndOfFrame();
			// After the climb wait ends and one more frame has rendered, the camera follows the
			// player whose turn it is, found by `turnCounter`.
			CameraScenematic.instance.targetBoy = GameManager.Instance.Players [GameManager.Instance.turnCounter].transform;
		}
	}

	IEnumerator WaitForLadder(bool isLadderCall)
	{
		// The loop ends only when the camera waypoint equals the target square and the player is
		// still climbing. Until then it yields once per frame.
		while (CameraScenematic.instance.wayPointCam != GameManager.Instance.currentPlayer.snlTargetPosition || !GameManager.Instance.currentPlayer.climbController.IsClimbing)
		{
			// Once the camera is within 3 squares of the target, there is a pause scaled by the
			// frame time. From square 10 to square 40 the gap is 30, which is below 35, so the
			// pause is 50 × deltaTime (about 0.83 s at 60 fps). Longer climbs wait 30 × deltaTime.
			if (CameraScenematic.instance.wayPointCam >= GameManager.Instance.currentPlayer.snlTargetPosition - 3 && !isLadderCall)
			{
				if (GameManager.Instance.currentPlayer.snlTargetPosition - GameManager.Instance.currentPlayer.currentStairPosition < 35) {
					yield return new WaitForSeconds (Time.deltaTime * 50f);
				} else {
					yield return new WaitForSeconds (Time.deltaTime * 30f);
				}
				// This local flag stops this branch from running a second time in the same wait,
				// so `AfterLadderAnimation` and `PlayerDown` start only once.
				isLadderCall = true;
				SoundManager.soundInstance.LadderMoveEffects (ladder.transform);
				AfterLadderAnimation ();
			}

			yield return 0;
		}

		yield return 0;

	}

	/// <summary>
	/// This runs the dismount in order: sparks and loops stop, the ladder closes and the player
	/// dismounts. It then waits for both the climb and the close animation to end before it hides
	/// anything.
	/// </summary>
	IEnumerator PlayerDown()
	{
		SoundManager.soundInstance.LadderStartEndSpark (ladder.transform);

		SoundManager.soundInstance.StopTelepotyLoop ();
		SoundManager.soundInstance.StopLadderSpark ();
		LadderUp ();
		GameManager.Instance.currentPlayer.thisAnimator.SetTrigger ("DisMount");

		while (GameManager.Instance.currentPlayer.climbController.IsClimbing) {
			yield return 0;
		}

		while (LadderAnimationControl.Instance.isOpen) {
			yield return 0;
		}
		SoundManager.soundInstance.StopBeginOfEnd ();
		ladderParticles.SetActive (false);

		// Particles go off first, and the ladder object stays visible for 2 s more. The turn ends
		// 0.5 s after it is hidden.
		yield return new WaitForSeconds (2f);

		ladder.SetActive (false);

		yield return new WaitForSeconds(0.5f);
		
		AfterSnakeOrLadder ();

	}
	#endregion

}
