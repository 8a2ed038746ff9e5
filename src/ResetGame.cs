using UnityEngine;

public class ResetGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MainUIManager.instance.ResetGame ();
	}
}
