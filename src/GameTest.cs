using UnityEngine;

public class GameTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Space sets the current player's stair position to 100 and ends the turn.
	if (Input.GetKeyDown (KeyCode.Space)) {
				GameManager.Instance.currentPlayer.currentStairPosition = 100;
				GameManager.Instance.TurnOver ();
		}
	}
}
