/*
 * Scrolls a row of character models and tracks which child is selected, letting only that one be
 * spun by swipe. Each button press moves the index, stops swipe rotation on the old character,
 * resets its rotation after 0.3 s, slides the row and enables swipe on the new character.
 * currentSelectedCharacter must already be assigned when OnEnable runs, which is before Start.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelectionSubScreen : MonoBehaviour {

	public Transform charactersList;
	public AnimationCurve animationCurve;
	public Transform currentSelectedCharacter;

	private int characterCount;
	private Vector3 initialCharacterListPosition;
	/// <summary>
	/// The row slides 4 units along -x per index step; index 2 puts it at its start position minus
	/// (8, 0, 0).
	/// </summary>
	private Vector3 displacementAmount = new Vector3 (4, 0, 0);	

	private Quaternion initialRotationOfCharacters;

	public static CharacterSelectionSubScreen instance;

	void Awake() {
		instance = this;
	}

	void Start(){
		initialCharacterListPosition = charactersList.localPosition;
		// Every character is later reset to the rotation the first selected one had at start.
		initialRotationOfCharacters = currentSelectedCharacter.rotation;
	}

	void OnEnable(){
		EnableSwipeMotionOfCurrentCharacter ();
	}

	void OnDisable(){
		DisableSwipeMotionOfCurrentCharacter ();
	}

	public void OnLeftButtonPressed(){
		if (characterCount > 0) {
			characterCount -= 1;
			DisableSwipeMotionOfCurrentCharacter ();
			// Acts on the old character, since the argument is read before
			// SetCurrentSelectedCharacter reassigns the field.
			StartCoroutine (ResetCharacterRotation (currentSelectedCharacter, 0.3f));
			StartCoroutine (AnimateCharacterList (0.3f));
			SetCurrentSelectedCharacter ();
			EnableSwipeMotionOfCurrentCharacter ();
		}
	}

	public void OnRightButtonPressed(){
		if (characterCount < charactersList.childCount - 1) {
			characterCount += 1;
			DisableSwipeMotionOfCurrentCharacter ();
			StartCoroutine (ResetCharacterRotation (currentSelectedCharacter, 0.3f));
			StartCoroutine (AnimateCharacterList(0.3f));
			SetCurrentSelectedCharacter ();
			EnableSwipeMotionOfCurrentCharacter ();
		}
	}

	public Transform GetCurrentCharacter(){
		return currentSelectedCharacter;
	}

	void SetCurrentSelectedCharacter(){
		currentSelectedCharacter = charactersList.GetChild (characterCount);
	}

	void EnableSwipeMotionOfCurrentCharacter(){
		currentSelectedCharacter.GetComponent<SwipeCharacterMotion> ().enabled = true;
	}

	void DisableSwipeMotionOfCurrentCharacter(){
		SwipeCharacterMotion _swipe = currentSelectedCharacter.GetComponent<SwipeCharacterMotion> ();
		if (_swipe != null) {
			_swipe.enabled = false;
		}
	}

	IEnumerator AnimateCharacterList(float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		Vector3 initialPosition = charactersList.localPosition;
		Vector3 toPosition = initialCharacterListPosition + displacementAmount * (-characterCount);
		// Each run lerps from wherever the row is now, so a press during a slide continues from
		// mid-move. For 0.3 s, progress grows about 3.3 per second.
		while (i < 1f) {
			i += rate * Time.deltaTime;
			charactersList.localPosition = Vector3.Lerp (initialPosition, toPosition, animationCurve.Evaluate (i));
			yield return 0;
		}
	}

	IEnumerator ResetCharacterRotation(Transform character, float time){
		yield return new WaitForSeconds (time);
		character.rotation = initialRotationOfCharacters;
	}
}
