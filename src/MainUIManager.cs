/*
 * Switches between the top-level menu screens and loads gameplay scenes. Each screen change starts
 * a fade, asks the current screen's IScreenTransition component to close over half the time,
 * waits, then opens the target over the other half, tracking the shown screen in currentScreen.
 * Scene loads show a loading screen, raise the static onSceneLoad event with the scene id, hide
 * the loading screen and set the game state.
 */
using UnityEngine;
using System.Collections;

public class MainUIManager : MonoBehaviour {

	public delegate void OnSceneLoad(int sceneId);
	/// <summary>
	/// Static, so listeners such as PlayerNameScreen subscribe without a reference to this object;
	/// it fires one second after a scene load completes.
	/// </summary>
	public static event OnSceneLoad onSceneLoad;
	public GameObject mainCanvas;
	public GameObject canvas3D;
	public GameObject backgroundCanvas;
	public GameObject mainScreen;
	public GameObject characterSelectionScreen;
	public GameObject diceSelectionScreen;
	public GameObject playerEditingScreen;
	public GameObject loadingScreen;
	public GameObject gameplayScreen;
	public GameObject gameOverPanel;

	public int playerCount = 0;
	public static MainUIManager instance;

	GameObject currentScreen;

	public void OpenMainScreen(){
		StartCoroutine(PerformScreenTransition (currentScreen, mainScreen, 0.4f));
	}

	public void OpenCharacterSelectionScreen(){
		StartCoroutine(PerformScreenTransition (currentScreen, characterSelectionScreen,0.4f));
	}

	public void OpenDiceSelectionScreen(){
		StartCoroutine(PerformScreenTransition (currentScreen, diceSelectionScreen, 0.4f));
	}

	public void OpenPlayerEditingScreen(){
		StartCoroutine(PerformScreenTransition (currentScreen, playerEditingScreen, 0.4f));
	}
	public void CloseAllPanels(){
		mainScreen.SetActive (false);
		characterSelectionScreen.SetActive (false);
		diceSelectionScreen.SetActive (false);
		playerEditingScreen.SetActive (false);
		loadingScreen.SetActive (false);
		backgroundCanvas.SetActive (false);
		Debug.Log ("ALL CLOSED");
	}
	public void OpenGameOverPanel(){
		gameplayScreen.SetActive (false);
		gameOverPanel.SetActive (true);
	}
	public void ResetGame(){
		loadingScreen.SetActive (false);
		mainScreen.SetActive (true);
		backgroundCanvas.SetActive (true);
		gameplayScreen.SetActive (false);
		gameOverPanel.SetActive (false);
		currentScreen = mainScreen;
		// currentScreen is set first so the next transition closes the main screen; the screen
		// opens over one second.
		GetScreenTransitionReference (mainScreen).OpenThisScreen (1f);
	}
	public void LoadGamePlay(){
		UIManager.Instance.playerCount = PlayerManager.instance.playerCount;
		StartCoroutine (SceneLoader (1));
	}
	public void ResetGamePlay(){
		StartCoroutine (SceneLoader (2));
	}

	IScreenTransition GetScreenTransitionReference(GameObject screen){
		// The as cast yields null when the object has no IScreenTransition component, so every
		// screen passed to a transition must carry one.
		return screen.GetComponent (typeof(IScreenTransition)) as IScreenTransition;
	}

	void CloseOtherPanels(){
		mainScreen.SetActive (false);
		characterSelectionScreen.SetActive (false);
		diceSelectionScreen.SetActive (false);
	}
	void Awake(){
		instance = this;
		currentScreen = mainScreen;
	}
	IEnumerator PerformScreenTransition(GameObject fromScreen, GameObject toScreen, float animationTime){
		FadderImage.instance.PerformFaddingEffect (animationTime);
		GetScreenTransitionReference (fromScreen).CloseThisScreen (animationTime/2f);
		// With the 0.4 second calls this waits 0.3 seconds, 0.1 beyond the 0.2 second close slide,
		// before opening.
		yield return new WaitForSeconds(animationTime/2+0.1f);
		// currentScreen changes only after the wait, so a transition started during it still
		// closes the old screen.
		currentScreen =	toScreen;
		GetScreenTransitionReference (toScreen).OpenThisScreen (animationTime/2f);
		yield return 0;
	}

	IEnumerator SceneLoader(int id){
		AsyncOperation asy = null;
		loadingScreen.SetActive (true);
		asy = Application.LoadLevelAsync (id);
		yield return asy;
		// The extra second keeps the loading screen up after the load reports done, before
		// listeners run.
		yield return new WaitForSeconds (1f);
		if (onSceneLoad != null) {
			onSceneLoad.Invoke(id);
		}
		loadingScreen.SetActive (false);
		GameManager.Instance.gameState = GameStatus.DiceMode;
	}
}
