using UnityEngine;
using System.Collections;

/// <summary>
/// Screen with no animation of its own; both transition calls do nothing.
/// </summary>
public class PlayerEditingScreen : MonoBehaviour,IScreenTransition {

	public void OpenThisScreen(float animationTime){
	}
	public void CloseThisScreen(float animationTime){
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator OpenPlayerEditingScreenAnimation(float animationTime){
		yield return 0;
	}
}
