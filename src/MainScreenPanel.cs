/*
 * Shows and hides the character, dice and stairs sub-screens for UIController. Opening activates a
 * screen at once, and closing deactivates it after a delay.
 */
using UnityEngine;
using System.Collections;

public class MainScreenPanel : MonoBehaviour {

	public GameObject characterSelectionSubScreen;
	public GameObject diceSelectionSubScreen;
	public GameObject stairsSelctionSubScreen;

	public static MainScreenPanel instance;

	void Awake() {
		instance = this;
	}

	/// CHARACTER SELECTION SUB MENU ///
	public void OpenCharacterSelectionSubScreen(){
		characterSelectionSubScreen.SetActive (true);
	}

	public void CloseCharacterSelectionSubScreenInSeconds(float time){
		StartCoroutine (CloseScreen (characterSelectionSubScreen, time));
	}


	/// DICE SELECTION SUB MENU ///
	public void OpenDiceSelectionSubScreen(){
		diceSelectionSubScreen.SetActive (true);
	}

	public void CloseDiceSelectionSubScreenInSeconds(float time){
		StartCoroutine (CloseScreen (diceSelectionSubScreen, time));
	}

	/// STAIRS SELECTION SUB MENU ///
	public void OpenStairsSelectionSubScreen(){
		stairsSelctionSubScreen.SetActive (true);
	}

	public void CloseStairsSelectionSubScreen(float time){
		StartCoroutine (CloseScreen (stairsSelctionSubScreen, time));
	}

	/// <summary>
	/// The delay lets an out-animation play before the screen goes inactive. The coroutine runs on
	/// this component, so deactivating this object drops a pending close.
	/// </summary>
	IEnumerator CloseScreen(GameObject screenToClose, float time){
		yield return new WaitForSeconds (time);
		screenToClose.SetActive(false);
	}
}
