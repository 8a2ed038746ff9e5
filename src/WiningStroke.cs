using UnityEngine;

public class WiningStroke : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A player token entering this trigger is told it won and becomes the camera orbit target.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject.CompareTag ("Player")) {
			col.gameObject.GetComponent<CharacterControl> ().OnWinningPos ();
			RotateAround.rotateInstance.target = col.gameObject.transform;
		}
	}
}
