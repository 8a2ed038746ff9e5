/*
 * Runs the standard snake trap as a chain of coroutines. GrabPlayer waits briefly, frames the
 * cinematic rig, opens the door on the piece's square, waits for the snake to eat, then carries
 * the camera to the target square, where the piece is thrown out of that door before the turn
 * ends. Each step starts the next itself, and several steps wait on flags set by other components
 * (door open, isEaten, IsFallen). InitializeSnake must run before GrabPlayer, because every step
 * uses setupObject.
 */
using UnityEngine;
using System.Collections;

public class DefaultSnake : BaseSnake, ISnake
{
	public override void Awake ()
	{
		setupPrefabName = "SnakeSetup/DefaultSnakeSetup";
		base.Awake ();
	}

	public void InitializeSnake (object param = null)
	{
		setupObject = GameObject.Instantiate (setupPrefab, Vector3.zero, Quaternion.identity);
	}

	public void GrabPlayer ()
	{
		Debug.Log ("grab this dude");
		StartCoroutine (WaitForGrabe ());

	}

	public void Destroy ()
	{
		GameObject.Destroy (setupObject);
		GameObject.Destroy (this);
	}

	void SetCinematicVectorPosition ()
	{
		// The square index is clamped to 1..99, so square 0 uses the board of square 1. The rig is
		// turned toward the walk-cycle camera point and flattened to yaw only. It is then moved 2
		// units back and a third of a unit along the animator's own up axis.
		CinematicAnimator.Instance.transform.parent.position = GameManager.Instance.currentPlayer.wayPoints [Mathf.Clamp (GameManager.Instance.currentPlayer.currentStairPosition, 1, 99)].signageBoard.position;

		CinematicAnimator.Instance.transform.parent.rotation = Quaternion.LookRotation ((CameraScenematic.instance.walkCycleVector.position - CinematicAnimator.Instance.transform.parent.position).normalized);
		CinematicAnimator.Instance.transform.parent.eulerAngles = new Vector3 (0, CinematicAnimator.Instance.transform.parent.eulerAngles.y, 0);

		CinematicAnimator.Instance.transform.parent.position = CinematicAnimator.Instance.transform.parent.position +
		CinematicAnimator.Instance.transform.parent.forward * -2 + CinematicAnimator.Instance.transform.up / 3;

	}

	void OpenThisDoor (Animator doorAnimator)
	{
		doorAnimator.enabled = true;
		doorAnimator.SetBool ("IsOpen", true);
	}

	void CloseThisDoor (Animator doorAnimator)
	{
		doorAnimator.SetBool ("IsOpen", false);
	}

	void AfterSnakeOrLadder ()
	{
		PlayerControl.RaiseTurnOver ();
	}

	IEnumerator WaitForGrabe ()
	{
		// isEaten is reset so the wait in SnakeAnimation cannot pass at once on a flag left from
		// an earlier meal.
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();

		if (SankeAnimationControl.Instance) {
			SankeAnimationControl.Instance.isEaten = false;
		}

		AnimationController.instance.snake = setupObject;
		AnimationController.instance.snakeAnimator = setupObject.transform.GetChild (0).GetComponent<Animator> ();

		// Started by name. The argument 2 arrives as time, but the loop below runs on its own
		// one-second timer.
		StartCoroutine ("CameraDoorAnimation", 2);
	}

	IEnumerator CameraDoorAnimation (float time)
	{
		float timeRate = 0f;
		bool isSnakeEat = false;

		SetCinematicVectorPosition ();
		CinematicAnimator.Instance.StartSnakeCinematics ();
		SoundManager.soundInstance.PlayEchoes ();

		while (timeRate < 1) {
			// The timer only advances while the piece is off square 0. At 0.7 seconds the snake is
			// shown and the camera switches to the snake scene, just once.
			if (GameManager.Instance.currentPlayer.currentStairPosition != 0) {
				timeRate += Time.deltaTime;

				if (timeRate > 0.7f && !isSnakeEat) {
					setupObject.SetActive (true);
					isSnakeEat = true;

					CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.SnakeScene;

				}
			}

			yield return 0;
		}

		StartCoroutine (OpenDoorWithSnake ());

	}

	IEnumerator OpenDoorWithSnake ()
	{

		OpenThisDoor (GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.currentStairPosition].doorAnimator);
		DorrAnimationController doorControl = GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.currentStairPosition].thisDoorAnimation;

		// Polls each frame until the door component reports open.
		while (!doorControl.isDoorOpen)
			yield return 0;

		StartCoroutine ("SnakeAnimation");

		// The delay scales with the current frame time: at 60 fps it is about 2.3 seconds.
		yield return new WaitForSeconds (140f * Time.deltaTime);

		SoundManager.soundInstance.PlayBeginOfEnd ();

		yield return 0;
	}

	IEnumerator SnakeAnimation ()
	{
		while (!SankeAnimationControl.Instance.isEaten)
			yield return 0;

		CloseThisDoor (GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.currentStairPosition].doorAnimator);
		AnimationController.instance.snakeAnimator.SetBool ("IsEating", false);
		DorrAnimationController doorControl = GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.currentStairPosition].thisDoorAnimation;
		// Cleared so a later opening of this door waits again.
		doorControl.isDoorOpen = false;

		StartCoroutine (FallDownAfterSnakeEat (3f));

		setupObject.SetActive (false);
		setupObject.transform.position = Vector3.zero;
	}

	IEnumerator FallDownAfterSnakeEat (float time)
	{
		float rate = 1f / time;
		float i = 0;

		yield return StartCoroutine (CameraScenematic.instance.MoveFromToStairs (GameManager.Instance.currentPlayer.currentStairPosition, GameManager.Instance.currentPlayer.snlTargetPosition, true, 5f));
		OpenThisDoor (GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.snlTargetPosition].doorAnimator);

		yield return new WaitForSeconds (Time.deltaTime * 30f);

		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.walkCycle;

		// The delay is 1 second plus 20 frames of time per playerId. For example, id 2 at 0.02
		// seconds per frame gives 1.8.
		AnimationController.RaiseOnThrowPlayerOuttaDoor (GameManager.Instance.currentPlayer.playerId, Time.deltaTime * 20f * GameManager.Instance.currentPlayer.playerId + 1);

		// Waits each frame until the climb controller reports the piece has landed.
		while (!GameManager.Instance.currentPlayer.climbController.IsFallen)
			yield return 0;

		CloseThisDoor (GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.snlTargetPosition].doorAnimator);

		SoundManager.soundInstance.StopBeginOfEnd ();
		yield return new WaitForSeconds (Time.deltaTime * 30f);
		AnimationController.instance.boyFallParticles.SetActive (false);
		AnimationController.RaiseOnChangeCharcterState (GameManager.Instance.currentPlayer.playerId, PlayerAnimator.AnimatorState.idle);

		AfterSnakeOrLadder ();
	}
}
