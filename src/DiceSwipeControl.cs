using UnityEngine;
using System.Collections;

/// <summary>
/// Throws the die: a swipe (mouse press and release far enough apart), or a shake when shake is
/// chosen, and by itself on the BOT's turn. After rollTime the result, a random face of the chosen
/// die, is handed on.
/// </summary>
public class DiceSwipeControl : MonoBehaviour {

	public static DiceSwipeControl Instance;

	public GameObject orignalDice;
	public bool isDiceThrowable;
	public bool isTriangularDice;
	public int diceCount;
	public Camera dicePlayCam;

	public float minSwipeDistance = 50f;
	// The stand-in has no accelerometer, so a shake is a fast move on the Mouse X / Mouse Y axes.
	public float shakeThreshold = 2f;
	public float throwForce = 10f;
	public float rollTime = 1.5f;

	// Faces of the regular, octagonal and triangular dice, in DataManagaer.currentDice order.
	static readonly int[] diceFaces = { 6, 8, 4 };

	GameObject currentDice;
	Vector2 firstPressPos;
	Vector2 throwDirection;

	void Awake () {
		Instance = this;
	}

	void Update () {
		if (!isDiceThrowable || GameManager.Instance.gameState == GameStatus.UIMode)
			return;

		// In a BOT game the BOT is player 1.
		if (UIManager.Instance.isOnePlayerAI && GameManager.Instance.turnCounter == 1) {
			throwDirection = new Vector2 (Random.Range (-1f, 1f), 1f);
			ThrowDice ();
		}
		else if (GameManager.Instance.shake ? IsShaken () : IsSwiped ()) {
			ThrowDice ();
		}
	}

	public void GenerateDice () {
		if (orignalDice == null)
			GameManager.Instance.InstantiateDice ();
		currentDice = Instantiate (orignalDice, orignalDice.transform.position, orignalDice.transform.rotation);
		currentDice.SetActive (true);
	}

	bool IsSwiped () {
		if (Input.GetMouseButtonDown (0)) {
			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		if (Input.GetMouseButtonUp (0)) {
			Vector2 secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			throwDirection = secondPressPos - firstPressPos;
			return Vector2.Distance (firstPressPos, secondPressPos) >= minSwipeDistance;
		}
		return false;
	}

	bool IsShaken () {
		throwDirection = new Vector2 (Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"));
		return Mathf.Abs (throwDirection.x) + Mathf.Abs (throwDirection.y) >= shakeThreshold;
	}

	void ThrowDice () {
		isDiceThrowable = false;
		SoundManager.soundInstance.DiceSwipe ();

		Rigidbody diceBody = currentDice.GetComponent<Rigidbody> ();
		diceBody.AddForce (new Vector3 (throwDirection.x, 0f, throwDirection.y).normalized * throwForce, ForceMode.Impulse);
		diceBody.AddTorque (new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f)) * throwForce, ForceMode.Impulse);

		StartCoroutine (RollDice ());
	}

	/// <summary>
	/// The face is picked at random, not read off the die. Offline the move starts here; online the
	/// number goes to the server, whose echo moves the piece on every client.
	/// </summary>
	IEnumerator RollDice () {
		yield return new WaitForSeconds (rollTime);

		diceCount = Random.Range (1, diceFaces [Singleton<DataManagaer>.Instance.currentDice] + 1);
		PredictionManager.Instance.lastGeneratedDiceNumber = diceCount;

		if (!UIManager.Instance.isMultiplayerSelected)
			GameManager.Instance.SetDiceCount (diceCount);
		else if (PhotonManager.Instance != null)
			PhotonManager.Instance.SendDiceNumber (diceCount);
		else
			Network.Instance.sendMove (diceCount.ToString ());
	}
}
