using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trap that flashes particles at the current piece, moves it to its target square, sweeps the
/// camera there, flashes again and then ends the turn.
/// </summary>
public class DarkSpell : BaseSnake, ISnake
{
	public DarkSpellTemplate template;

	Transform cameraViewVector;

	int targetStair;
	int currentStair;

	Transform fromVector;
	Transform toVector;

	public override void Awake ()
	{
		setupPrefabName = "SnakeSetup/DarkSpell";
		base.Awake ();
	}

	// Update is called once per frame
	void Update ()
	{
		// S replays the last teleport and ends the turn again: an editor test key, kept out of the
		// game, where no trap may have run yet.
#if UNITY_EDITOR
		if (Input.GetKeyDown (KeyCode.S)) {
			StartCoroutine (Test ());
		}
#endif
	}

	public void InitializeSnake (object prop = null)
	{
		// Without an argument, the template already on the component is kept.
		if (prop != null) {
			template = (DarkSpellTemplate)prop;
		}

		setupObject = GameObject.Instantiate (setupPrefab, Vector3.zero, Quaternion.identity);	
		cameraViewVector = new GameObject ("DarkSpellCameraHelper").transform;
	}

	public void GrabPlayer ()
	{
		targetStair = GameManager.Instance.currentPlayer.snlTargetPosition;
		currentStair = GameManager.Instance.currentPlayer.currentStairPosition;

		// turnCounter picks the slot on each square, so it must be a valid index into
		// differentStairPosParent on both squares.
		fromVector = GameManager.Instance.currentPlayer.wayPoints [currentStair].differentStairPosParent [GameManager.Instance.turnCounter];
		toVector = GameManager.Instance.currentPlayer.wayPoints [targetStair].differentStairPosParent [GameManager.Instance.turnCounter];

		StartCoroutine (TeleportStartup ());
	}

	public void Destroy ()
	{
		GameObject.Destroy (setupObject);
		if (cameraViewVector != null) {
			GameObject.Destroy (cameraViewVector.gameObject);
		}
		GameObject.Destroy (this);
	}

	void DoPreTeleportStuff ()
	{
		// Child 0 of the setup must carry a ParticleSystem. The same emitter serves both bursts.
		Transform fx = setupObject.transform.GetChild (0);
		fx.position = GameManager.Instance.currentPlayer.thisTransform.position;
		fx.GetComponent<ParticleSystem> ().Play ();
	}

	void TeleportPlayerToTarget ()
	{
		GameManager.Instance.currentPlayer.gameObject.SetActive (false);

		GameManager.Instance.currentPlayer.thisTransform.position = toVector.position;
		// The piece faces 180 degrees about Y from the slot.
		GameManager.Instance.currentPlayer.thisTransform.eulerAngles = toVector.eulerAngles - Vector3.up * 180;
	}

	void DoPostTeleportStuff ()
	{
		Transform fx = setupObject.transform.GetChild (0);
		fx.position = GameManager.Instance.currentPlayer.thisTransform.position;
		fx.GetComponent<ParticleSystem> ().Play ();

		GameManager.Instance.currentPlayer.gameObject.SetActive (true);
	}

	IEnumerator Test ()
	{
		GameManager.Instance.currentPlayer.gameObject.SetActive (true);

		GameManager.Instance.currentPlayer.thisTransform.position = fromVector.position;
		GameManager.Instance.currentPlayer.thisTransform.rotation = fromVector.rotation;

		PlayerControl.RaiseOnChangeCameraMode (CameraScenematic.CameraMode.walkCycle);

		yield return new WaitForSeconds (3f);

		StartCoroutine (TeleportStartup ());
	}

	/// <summary>
	/// The order matters. The piece is hidden and moved before the camera sweep, and is shown again
	/// with the second burst before the turn ends.
	/// </summary>
	IEnumerator TeleportStartup ()
	{
		DoPreTeleportStuff ();
		yield return new WaitForSeconds (1.5f);
		TeleportPlayerToTarget ();
		yield return StartCoroutine (CinematicMovement ());
		DoPostTeleportStuff ();
		yield return new WaitForSeconds (.5f);
		PlayerControl.RaiseTurnOver ();
	}

	IEnumerator CinematicMovement ()
	{
		// Mode None stops CameraScenematic from driving the camera. One frame passes before the
		// start pose is read.
		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.None;

		yield return 0;

		Transform camera = CameraScenematic.instance.thisTransform;
		cameraViewVector.position = CameraScenematic.instance.walkCycleVector.position;
		cameraViewVector.rotation = Quaternion.LookRotation ((camera.position - cameraViewVector.position).normalized);

		Vector3 initPos = cameraViewVector.position;
		Quaternion initRot = cameraViewVector.rotation;

		//find target camera vector
		Vector3 targetPos = new Vector3 (0, toVector.position.y, 0);
		Quaternion targetRot = Quaternion.LookRotation ((toVector.position + Vector3.up * 6 - targetPos).normalized);

		float initialDepth = Vector3.Distance (cameraViewVector.position, camera.position);

		// Duration grows with squares travelled but stays within 1 to 2 seconds: 3 squares gives
		// 0.6, raised to 1; 8 gives 1.6; 15 gives 3, capped at 2.
		float animationTime = Mathf.Clamp (Mathf.Abs (currentStair - targetStair) / 5f, 1, 2);
		// Depth is kept between the starting depth and maxDistance. For example, maxDistance 20
		// with 1.6 seconds gives 16.
		float maxDepth = Mathf.Clamp (animationTime * (template.maxDistance / 2f), initialDepth, template.maxDistance);

		float rate = 1f / animationTime;
		float i = 0;
		Quaternion initCameraRotation = camera.rotation;
		Vector3 initCameraPos = camera.position;

		// i can pass 1 on the last frame, so each curve is read slightly beyond 1 once.
		while (i < 1) {
			i += rate * Time.deltaTime;

			cameraViewVector.position = Vector3.Lerp (initPos, targetPos, template.positionCurve.Evaluate (i));
			cameraViewVector.rotation = Quaternion.Slerp (initRot, targetRot, template.rotationCurve.Evaluate (i));

			camera.position = Vector3.Lerp (initCameraPos, cameraViewVector.position +
			cameraViewVector.forward * Mathf.Lerp (initialDepth, maxDepth, template.depthCurve.Evaluate (i)), 
				template.cameraPositionCurve.Evaluate (i));

			// The camera keeps turning toward the piece while it moves.
			camera.rotation = Quaternion.Lerp (initCameraRotation, Quaternion.LookRotation ((GameManager.Instance.currentPlayer.thisTransform.position - camera.position).normalized), template.cameraLookCurve.Evaluate (i));

			yield return 0;
		}
	}
}

[System.Serializable]
public class DarkSpellTemplate
{
	public AnimationCurve depthCurve;
	public AnimationCurve positionCurve;
	public AnimationCurve rotationCurve;
	public AnimationCurve cameraLookCurve;
	public AnimationCurve cameraPositionCurve;
	public float maxDistance;
}
