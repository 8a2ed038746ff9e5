/*
 * Moves the menu camera between viewpoints and runs the character, dice and tower selection views
 * of the main menu. Each Open method glides the camera to a point over 0.3 s, opens the matching
 * MainScreenPanel sub-screen, swaps panel animations and shows every item in that list. Each Close
 * method reads the choice from the sub-screen singleton, closes the sub-screen after 0.3 s, hides
 * all items but the chosen one and glides back through OpenMainMenuScreen. The camera coroutines
 * run on this component, and each one writes the camera every frame until it finishes.
 */
using UnityEngine;
using System.Collections;

// Script which controls the navigation around the themed 3D environment

public class UIController : MonoBehaviour {

	public Transform cameraTransform;
	public Transform characterTransform;

	public Transform characterListParent;
	public Transform diceListParent;
	public Transform towerListParent;

	public AnimationHelper characterSelectionScreenAnimationHelper;
	public AnimationHelper topMainScreenPanelAnimationHelper;
	public AnimationHelper diceSelectionAnimationHelper;
	public AnimationHelper stairsSelectionAnimationHelper;

	public Transform currentCharacter;
	public Transform currentDice;
	public Transform currentTower;

	public AnimationCurve animationCurve;

	public Transform initialCameraPoint;
	public Transform characterSelectionPoint;
	public Transform DiceSelectionPoint;
	public Transform towerCameraPoint;

	public static UIController instance;

	void Awake(){
		instance = this;
	}

	#region Unity Functions

	void Start () {
		// cameraTransform is replaced by this object's own transform, so the component must sit on
		// the camera being animated.
		cameraTransform = transform;
	}

	#endregion

	#region CHARACTER SELECTION

	public void OpenCharacterSelectionView(){

		// Camera Animation to Position at the Character Model
		StartCoroutine (PerformCameraAnimation(characterSelectionPoint.position, characterSelectionPoint.rotation, 0.3f));

		MainScreenPanel.instance.OpenCharacterSelectionSubScreen ();

		// Shows the currently chosen character with its in-animation; OpenMainMenuScreen later
		// animates it out.
		currentCharacter.GetComponent<AnimationHelper> ().AnimateIn ();

		topMainScreenPanelAnimationHelper.AnimateOut ();
		characterSelectionScreenAnimationHelper.AnimateIn ();

		ActivateCharacters ();
	}

	public void CloseCharacterSelectionScreen(){
		characterSelectionScreenAnimationHelper.AnimateOut ();
		// currentCharacter must be updated before DeActivateCharacters, which keeps only that
		// Transform active. In the other order, the new choice would be hidden.
		currentCharacter = CharacterSelectionSubScreen.instance.GetCurrentCharacter ();
		// Stores the chosen character's ID in the PlayerManager slot of the player who is choosing
		// now.
		PlayerManager.instance.playerCharacters[PlayerManager.instance.currentPlayer] = currentCharacter.GetComponent<UICharacterConfig>().characterID;
		MainScreenPanel.instance.CloseCharacterSelectionSubScreenInSeconds (0.3f);

		DeActivateCharacters ();
		OpenMainMenuScreen ();
	}
	#endregion

	#region DICE SELECTION
	public void OpenDiceSelectionView(){
		StartCoroutine (PerformCameraAnimation(DiceSelectionPoint.position, DiceSelectionPoint.rotation, 0.3f));

		MainScreenPanel.instance.OpenDiceSelectionSubScreen ();
		topMainScreenPanelAnimationHelper.AnimateOut ();
		diceSelectionAnimationHelper.AnimateIn ();

		ActivateAllDice ();
	}

	public void CloseDiceSelectionView(){
		diceSelectionAnimationHelper.AnimateOut ();
		currentDice = DiceSelectionSubScreen.instance.GetCurrentDice ();
		// The dice choice is stored as a single dice ID in DataManagaer, not per player.
		Singleton<DataManagaer>.Instance.currentDice = currentDice.GetComponent<DiceConfig>().diceID;
		MainScreenPanel.instance.CloseDiceSelectionSubScreenInSeconds (0.3f);

		DeActivateDice ();
		OpenMainMenuScreen ();
	}
	#endregion

	#region STAIRS SELECTION
	public void OpenTowerSelectionView(){
		StartCoroutine (PerformCameraAnimation(towerCameraPoint.position, towerCameraPoint.rotation, 0.3f));
		// ShowcaseCamera is enabled once the 0.3 s glide has ended, so orbiting starts from the
		// tower viewpoint.
		StartCoroutine (StartRotatingAroundStairsAfter(0.3f));

		topMainScreenPanelAnimationHelper.AnimateOut ();
		MainScreenPanel.instance.OpenStairsSelectionSubScreen ();
		stairsSelectionAnimationHelper.AnimateIn ();
		ActivateAllTowers ();
	}

	public void CloseTowerSelectionView(){
		// The orbiter is disabled first so it cannot move the camera during the return glide; a
		// pending StartRotatingAroundStairsAfter is stopped so it cannot enable it again.
		StopAllCoroutines ();
		cameraTransform.GetComponent<ShowcaseCamera> ().enabled = false;
		stairsSelectionAnimationHelper.AnimateOut ();
		// currentTower must be set before DeActivateAllTowers so that the chosen tower stays
		// active.
		currentTower = TowerSelectionSubScreen.instance.GetCurrentTower ();
		MainScreenPanel.instance.CloseStairsSelectionSubScreen (0.3f);

		DeActivateAllTowers ();
		OpenMainMenuScreen ();
	}
	#endregion

	#region MAIN MENU
	public void OpenMainMenuScreen(){
		StartCoroutine (PerformCameraAnimation (initialCameraPoint.position, initialCameraPoint.rotation, 0.3f));
		// Animates out whichever character is current; after CloseCharacterSelectionScreen, that
		// is the newly chosen one.
		currentCharacter.GetComponent<AnimationHelper> ().AnimateOut ();
		topMainScreenPanelAnimationHelper.AnimateIn ();
	}
	#endregion

	#region Character List Functions

	void ActivateCharacters(){
		for (int i = 0; i < characterListParent.childCount; i++) {
			characterListParent.GetChild (i).gameObject.SetActive (true);
		}
	}

	void DeActivateCharacters(){
		for (int i = 0; i < characterListParent.childCount; i++) {
			// Compares Transforms, so exactly the current character stays active. If it is not a
			// child of this list, every child is hidden.
			if(characterListParent.GetChild(i) != currentCharacter){
				characterListParent.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	#endregion

	#region Dice List Functions
	void ActivateAllDice(){
		for (int i = 0; i < diceListParent.childCount; i++) {
			diceListParent.GetChild (i).gameObject.SetActive (true);
		}
	}
	
	void DeActivateDice(){
		for (int i = 0; i < diceListParent.childCount; i++) {
			if(diceListParent.GetChild(i) != currentDice){
				diceListParent.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	#endregion

	#region TowerList Functions
	void ActivateAllTowers(){
		for (int i = 0; i < towerListParent.childCount; i++) {
			towerListParent.GetChild (i).gameObject.SetActive (true);
		}
	}
	
	void DeActivateAllTowers(){
		for (int i = 0; i < towerListParent.childCount; i++) {
			if(towerListParent.GetChild(i) != currentTower){
				towerListParent.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	#endregion

	/// <summary>
	/// Glides the camera to a point while flipping it about its own x axis. Each frame adds 360
	/// times that frame's share of progress, about one full turn overall, and the final angles are
	/// then set outright to remove any overshoot.
	/// </summary>
	IEnumerator PerformFlipAndMoveToCameraAnimation(Vector3 toPosition, Vector3 toRotationAngle, float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		float totalRotationAngle = 360f;
		Vector3 axis = Vector3.right;
		Vector3 initialPosition = cameraTransform.position;
		Vector3 initialRotation = currentCharacter.eulerAngles;
		while (i < 1f) {
			i += rate * Time.deltaTime;
			cameraTransform.position = Vector3.Lerp (initialPosition, toPosition, animationCurve.Evaluate (i));
			cameraTransform.Rotate(axis, totalRotationAngle * rate * Time.deltaTime);
			yield return 0;
		}
		cameraTransform.eulerAngles = toRotationAngle;
	}

	/// <summary>
	/// Progress i runs from 0 past 1 at rate 1/animationTime, about 3.3 per second for 0.3 s. Both
	/// position and rotation follow animationCurve.
	/// </summary>
	IEnumerator PerformCameraAnimation(Vector3 toPosition, Quaternion toRotation, float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		Vector3 initialPosition = cameraTransform.position;
		Quaternion initialRotation = cameraTransform.rotation;
		
		while (i < 1f) {
			i += rate * Time.deltaTime;
			cameraTransform.position = Vector3.Lerp (initialPosition, toPosition, animationCurve.Evaluate (i));
			cameraTransform.rotation = Quaternion.Lerp(initialRotation, toRotation, animationCurve.Evaluate(i));
			yield return 0;
		}
	}
	
	/// <summary>
	/// Spins the given character one turn about its up axis over animationTime, then restores its
	/// starting angles so frame overshoot leaves no drift.
	/// </summary>
	IEnumerator PerformCharacterAnimation(Transform currentCharacter, float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		float totalRotationAngle = 360f;
		Vector3 axis = Vector3.up;
		Vector3 initialRotation = currentCharacter.eulerAngles;
		while (i < 1f) {
			i += rate * Time.deltaTime;
			currentCharacter.Rotate(axis, totalRotationAngle * rate * Time.deltaTime);
			yield return 0;
		}
		currentCharacter.eulerAngles = initialRotation;
		
	}
	
	/// <summary>
	/// Moves a UI element by moveAmount relative to where it is now. Assigning to the Vector2
	/// anchoredPosition drops z.
	/// </summary>
	IEnumerator AnimateRectTransformToPosition(RectTransform currentTransform, Vector3 moveAmount, float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		Vector3 initialPosition = currentTransform.anchoredPosition;
		Vector3 newPosition = initialPosition + moveAmount;
		while (i < 1f) {
			i += rate * Time.deltaTime;
			currentTransform.anchoredPosition = Vector3.Lerp (initialPosition, newPosition, animationCurve.Evaluate (i));
			yield return 0;
		}
	}

	IEnumerator StartRotatingAroundStairsAfter(float time){
		yield return new WaitForSeconds (time);
		cameraTransform.GetComponent<ShowcaseCamera> ().enabled = true; 
	}
}
