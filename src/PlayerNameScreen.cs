/*
 * Runs the screen where players enter names before play. On enable it spawns each player's chosen
 * character model under its display point and shows one edit panel per player; on disable it
 * removes them. Opening and closing slide the top, middle and bottom panels. OnGameStart copies
 * the names into the gameplay panel, and when the gameplay scene has loaded the onSceneLoad
 * handler creates the players or the AI and hides the menus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerNameScreen : MonoBehaviour, IScreenTransition {
	public RectTransform topPanel;
	public RectTransform bottomPanel;
	public RectTransform middlePanel;
	public List<InputField> playerNameInputField;
	public List<string> playerNames;
	public AnimationCurve animationCurve;
	public List<GameObject> playerEditSubPanels;
	public List<GameObject> playerEditNameSubPanels;
	public List<Transform> characterPoints;
	public List<Transform> petPoints;
	public List<Text> nameTexts;

	Vector2 initialTopPanelPosition;
	Vector2 initialBottomPanelPosition;
	Vector2 initialMiddlePanelPosition;

	public void OpenThisScreen(float animationTime){
		gameObject.SetActive (true);
		HandleOpenAnimation (animationTime);
	}
	public void CloseThisScreen(float animationTime){
		HandleCloseAnimation (animationTime);
	}

	void Awake(){
		initialTopPanelPosition = topPanel.anchoredPosition;
		initialBottomPanelPosition = bottomPanel.anchoredPosition; 
		initialMiddlePanelPosition = middlePanel.anchoredPosition;
	}
	void OnEnable(){
		SetupCharactersOnEnable ();
		// Subscribed only while enabled, so scene-load events are handled only if this screen is
		// active when they fire.
		MainUIManager.onSceneLoad += HandleonSceneLoad;
	}
	void OnDisable(){
		DestroyCharactersOnDisable ();
		MainUIManager.onSceneLoad -= HandleonSceneLoad;
	}
	public void OnGameStart(){
		UIManager.Instance.playerCount = PlayerManager.instance.playerCount;
		UIManager2.instance.gamePlayPanel.SetPlayersAccordingToMode(false);
		AddPlayerNames ();
	}
	void HandleonSceneLoad(int sceneId){
		// Only the gameplay scene, loaded with id 1 by LoadGamePlay, triggers player creation.
		if (sceneId == 1) {
			StartCoroutine (StopTheLoading ());
		} else {
			Debug.Log ("Different scene");
		}
	}

	void SetupCharactersOnEnable(){
		// Uses the live playerCount; the same count must hold at disable, since
		// DestroyCharactersOnDisable walks the same slots.
		for (int i = 0; i < PlayerManager.instance.playerCount; i++) {
			playerEditSubPanels [i].SetActive (true);
			playerEditNameSubPanels [i].SetActive (true);
			// The prefab is picked by the player's stored character index; e.g. player 0 with
			// index 2 spawns characterTypes[2].
			GameObject character = Instantiate (PlayerManager.instance.characterTypes [PlayerManager.instance.playerCharacters[i]], characterPoints[i].position, characterPoints[i].rotation);
			nameTexts [i].text = character.GetComponent<UICharacterConfig> ().characterName;
			character.transform.localScale = new Vector3 (2, 2, 2);
			// Parented to the point so DestroyCharactersOnDisable can find it as child 0.
			character.transform.parent = characterPoints [i];
		}
	}
	void DestroyCharactersOnDisable(){
		for (int i = 0; i < PlayerManager.instance.playerCount; i++) {
			playerEditSubPanels [i].SetActive (false);
			playerEditNameSubPanels [i].SetActive (false);
			// Takes the point's first child as the spawned character.
			Destroy (characterPoints [i].GetChild(0).gameObject);
		}
	}

	void HandleOpenAnimation(float animationTime){
		StartCoroutine (PerformPositionAnimation (topPanel, initialTopPanelPosition - new Vector2 (0, -300), initialTopPanelPosition, animationTime));
		// Subtracting (0,300) starts the bottom panel 300 below its rest; the top one starts 300
		// above, where the close slides them.
		StartCoroutine (PerformPositionAnimation (bottomPanel, initialBottomPanelPosition - new Vector2 (0, 300), initialBottomPanelPosition, animationTime));
		// The middle panel also starts 300 above its rest.
		StartCoroutine (PerformPositionAnimation (middlePanel, initialMiddlePanelPosition - new Vector2 (0, -300), initialMiddlePanelPosition, animationTime));
	}

	void HandleCloseAnimation(float animationTime){
		StartCoroutine (PerformPositionAnimation (topPanel, initialTopPanelPosition, initialTopPanelPosition - new Vector2 (0, -300), animationTime));
		StartCoroutine (PerformPositionAnimation (bottomPanel, initialBottomPanelPosition, initialBottomPanelPosition - new Vector2 (0, 300), animationTime));
		StartCoroutine (PerformPositionAnimation (middlePanel, initialMiddlePanelPosition, initialMiddlePanelPosition - new Vector2 (0, 300), animationTime));
		// Deactivates the object after the full duration, once the slides have had time to finish.
		StartCoroutine (CloseAfter (animationTime));
	}

	void AddPlayerNames(){
		playerNames = new List<string> ();
		playerNames.Clear ();
		for (int i = 0; i < PlayerManager.instance.playerCount; i++) {
			if (playerNameInputField [i].text != string.Empty) {
				playerNames.Add (playerNameInputField [i].text);
				UIManager2.instance.gamePlayPanel.totalPlayers [i].playerName.text = playerNameInputField [i].text;
			} else {
				// Blank fields fall back to a numbered default; e.g. slot 0 becomes "Player1".
				playerNames.Add ("Player" + (i + 1));
				UIManager2.instance.gamePlayPanel.totalPlayers [i].playerName.text = ("Player" + (i + 1));
			}
		}
		// A single human player gets a bot opponent named "BOT" in slot 1, so totalPlayers needs
		// at least two entries.
		if (PlayerManager.instance.playerCount == 1) {
			playerNames.Add ("BOT");
			UIManager2.instance.gamePlayPanel.totalPlayers [1].playerName.text = "BOT";
		}
	}

	void CreatePlayer(){
		Debug.Log (UIManager.Instance.playerCount);
		// A count of 1 creates the AI setup; any other count creates that many players.
		if (UIManager.Instance.playerCount == 1) {
			GameManager.Instance.CreateAI ();
		} else {
			GameManager.Instance.CreatePlayers (UIManager.Instance.playerCount);
		}
	}

	IEnumerator PerformPositionAnimation(RectTransform target, Vector2 moveFrom, Vector2 moveTo, float animationTime){
		float i = 0;
		float rate = 1.0f / animationTime;
		while(i < 1){
			i += Time.deltaTime * rate;
			// Vector2.Lerp clamps the curve value, so the target ends at moveTo even when i passes
			// 1.
			target.anchoredPosition = Vector2.Lerp (moveFrom, moveTo, animationCurve.Evaluate (i));
			yield return 0;
		}
	}

	IEnumerator PerformScaleAnimation(RectTransform target, Vector2 scaleFrom, Vector2 scaleTo, float animationTime){
		float i = 0;
		float rate = 1.0f / animationTime;
		while(i < 1){
			i += Time.deltaTime * rate;
			target.localScale = Vector3.Lerp (scaleFrom, scaleTo, animationCurve.Evaluate (i));
			yield return 0;
		}
	}
	
	IEnumerator CloseAfter(float animationTime){
		yield return new WaitForSeconds (animationTime);
		// Deactivating runs OnDisable, which destroys the spawned characters and unsubscribes from
		// onSceneLoad.
		gameObject.SetActive (false);
	}
	IEnumerator StopTheLoading(){
		CreatePlayer ();
		UIManager2.instance.popUpPanel.panelLoader.gameObject.SetActive (false);
		UIManager2.instance.gamePlayPanel.gameObject.SetActive (true);
		// Players are created first, then the loader and every menu screen are hidden.
		MainUIManager.instance.CloseAllPanels ();
		yield return 0;
	}
}
