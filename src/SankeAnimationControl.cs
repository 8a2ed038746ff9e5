/*
 * Runs the snake's cinematic: sounds at its mouth, showing and hiding its mesh, and easing
 * Time.timeScale along timescaleCurve. DragBoy slides the snake and the current player toward the
 * camera's walk-cycle point and closes the current stair door partway through. EndDragBoyInDoor
 * then restores the game speed, marks the player eaten and starts the snake exit.
 */
using UnityEngine;
using System.Collections;

public class SankeAnimationControl : MonoBehaviour 
{

	public static SankeAnimationControl Instance;

	public bool isEaten;
	internal bool isSnakeMovebackward;
	internal bool isSnakeDragBoy;
	internal bool isScenematic;


	public AnimationCurve timescaleCurve;
	public SkinnedMeshRenderer renderer;
	public Transform snakeMouth;

	void Awake ()
	{
		Instance = this;
	}

	void OnDestroy()
	{
	}

	public void OnEat ()
	{
	}

	public void SnakeHiss()
	{
		SoundManager.soundInstance.SnakeHiss (this.snakeMouth);
		SoundManager.soundInstance.Scared (GameManager .Instance .currentPlayer .thisTransform , true);
	}

	public void SnakeDrag()
	{
		SoundManager.soundInstance.SnakeDrag (this.snakeMouth);
	}

	public void ViewSnake()
	{
		this.renderer.enabled = true;
	}

	public void HideSnake()
	{
		this.renderer.enabled = false;
	}

	public IEnumerator NotifyFade ()
	{
		yield return new WaitForSeconds (0.1f);
	}

	public void SlowDownTime ()
	{
		isScenematic = true;
		StartCoroutine (TimeScaleFromTo (Time.timeScale, 0.04f, 0.2f));
	}

	public void RearrangeTime ()
	{
		StartCoroutine (TimeScaleFromTo (Time.timeScale, GameManager .Instance .gameSpeeds [GameManager .Instance .currentGameSpeedIndex], 0.2f));
	}

	public void FasterTime ()
	{
		StartCoroutine (TimeScaleFromTo (Time.timeScale, 0.7f, 0.2f));
	}

	public void FreezTime ()
	{
		StartCoroutine (TimeScaleFromTo (Time.timeScale, 0.04f, 0.5f));
	}

	public void DragBoy ()
	{
		StartCoroutine (DragBoyInDoor (AnimationController.instance.snake.transform, 2.3f));
	}


	public void SnakeWoose ()
	{
		SoundManager.soundInstance.PlayWoosh (this.snakeMouth);
	}

	void CloseThisDoor (Animator doorAnimator)
	{
		doorAnimator.SetBool ("IsOpen", false);
	}


	IEnumerator TimeScaleFromTo(float from, float to, float time)
	{ 
		var rate = 1f / time;
		var i = 0f;
		// i grows by deltaTime/time each frame; with time 0.2 and a 0.02 s frame it rises 0.1,
		// finishing in about ten frames. deltaTime is scaled by timeScale, so slowing time also
		// stretches the ramp.
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			Time.timeScale = Mathf.Lerp(from, to, timescaleCurve.Evaluate(i));
			yield return 0;
		}

		// Sets the exact target in case the last curve sample missed it.
		Time.timeScale = to;
	}

	IEnumerator DragBoyInDoor(Transform target, float time)
	{
		var rate = 1f / time;
		var i = 0f;
		var pos = CameraScenematic .instance .walkCycleVector .position;
		// Keeps the snake's own height so the drag stays level.
		pos.y = target.position.y;

		Animator currDor =GameManager .Instance .currentPlayer .wayPoints[GameManager .Instance .currentPlayer .currentStairPosition ].doorAnimator;

		SoundManager.soundInstance .Scared (GameManager .Instance .currentPlayer .thisTransform, true);
		SnakeDrag ();
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			// Each frame covers a fraction of the remaining gap taken from the curve at 1 - 0.4i,
			// so only the span from 1 down to 0.6 is used.
			target.position = Vector3.Lerp (target.position, pos, 1 - timescaleCurve.Evaluate(1-(i*.4f)));
			GameManager .Instance .currentPlayer .thisTransform .position = target.position;

			// Past 55% of the drag the door closes; the IsOpen check avoids setting it again every
			// frame.
			if (i >0.55f && currDor.GetBool ("IsOpen")) {
				CloseThisDoor (currDor);
			}

			yield return 0;
		}

		yield return StartCoroutine (EndDragBoyInDoor());
	}

	IEnumerator EndDragBoyInDoor()
	{
		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.None;
		yield return new WaitForSeconds (1.0f);

		SoundManager.soundInstance.Scared (GameManager .Instance .currentPlayer .thisTransform, false);
		// Restores the speed selected in GameManager, undoing the slowdowns applied during the
		// cinematic.
		Time.timeScale = GameManager .Instance .gameSpeeds [GameManager .Instance .currentGameSpeedIndex];
		isScenematic = false;
		isEaten = true;
		CinematicAnimator.Instance.SnakeExit ();
		yield return 0;
	}
}
