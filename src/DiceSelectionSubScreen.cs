/*
 * Scrolls a row of dice along +z and tracks which child is selected, sliding the row over 0.3 s on
 * each button press. The index stays between 0 and the last child. Until the first press,
 * GetCurrentDice returns the dice assigned in the Inspector.
 */
using UnityEngine;
using System.Collections;

public class DiceSelectionSubScreen : MonoBehaviour {

	public Transform diceList;
	public AnimationCurve animationCurve;
	public Transform currentSelectedDice;

	private int diceCount;
	private Vector3 initialDiceListPosition;
	/// <summary>
	/// Each index step moves the row 3 units along z, so index 2 puts it 6 units from its start.
	/// </summary>
	private Vector3 displacementAmount = new Vector3 (0, 0, 3);	

	public static DiceSelectionSubScreen instance;

	void Awake() {
		instance = this;
	}

	void Start(){
		initialDiceListPosition = diceList.localPosition;
	}

	public void OnLeftButtonPressed(){
		if (diceCount > 0) {
			diceCount -= 1;
			StartCoroutine (AnimateDiceList (0.3f));
			SetCurrentSelectedDice ();
		}
	}

	public void OnRightButtonPressed(){
		if (diceCount < diceList.childCount - 1) {
			diceCount += 1;
			StartCoroutine (AnimateDiceList(0.3f));
			SetCurrentSelectedDice ();
		}
	}

	public Transform GetCurrentDice(){
		return currentSelectedDice;
	}

	void SetCurrentSelectedDice(){
		currentSelectedDice = diceList.GetChild (diceCount);
	}

	IEnumerator AnimateDiceList(float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		Vector3 initialPosition = diceList.localPosition;
		Vector3 toPosition = initialDiceListPosition + displacementAmount * diceCount;
		while (i < 1f) {
			i += rate * Time.deltaTime;
			diceList.localPosition = Vector3.Lerp (initialPosition, toPosition, animationCurve.Evaluate (i));
			yield return 0;
		}
	}
}
