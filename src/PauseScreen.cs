/*
 * Animates the pause overlay and handles its two exits. Enabling it saves the game state, switches
 * to UIMode and slides the panel in. Resuming plays the slide in reverse, then restores the game
 * speed and the saved state and hides the panel. Both animations use unscaledDeltaTime, so they
 * run even at timeScale 0. Going to the main menu resets the board, stops coroutines on several
 * singletons, fades back to the main view and loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class PauseScreen : MonoBehaviour {

    public UIAnchor animaTransform;
    public UIPanel thisPanel;
    public AnimationCurve entryCurve;
    /// <summary>
    /// Saved on enable and restored when the closing animation ends.
    /// </summary>
    GameStatus prevGameMode;
	void Start () {
	
	}

    void OnEnable()
    {
        prevGameMode = GameManager.Instance.gameState;
        GameManager.Instance.gameState = GameStatus.UIMode;
        StartCoroutine(StartAnimation(0.3f));
    }

    /// <summary>
    /// Eases the anchor offset from 0.75 to 0 and the alpha from 0 to 1 over time seconds of real
    /// time.
    /// </summary>
    IEnumerator StartAnimation(float time)
    {
        float rate = 1 / time;
        float i = 0;
        float from = 0.75f;
        float to = 0;

        while (i < 1)
        {
            i += rate * Time.unscaledDeltaTime;
            animaTransform.relativeOffset = new Vector2(0, Mathf.Lerp(from, to, entryCurve.Evaluate(i)));
            thisPanel.alpha = Mathf.Lerp(0, 1, entryCurve.Evaluate(i));
            yield return 0;
        }
    }
    /// <summary>
    /// Runs the same curve backward from 1 to 0, so the panel retraces its entry.
    /// </summary>
    IEnumerator OffAnimation(float time)
    {
        float rate = 1 / time;
        float i = 1;
        float from = 0.75f;
        float to = 0;

        while (i > 0)
        {
            i -= rate * Time.unscaledDeltaTime;
            animaTransform.relativeOffset = new Vector2(0, Mathf.Lerp(from, to, entryCurve.Evaluate(i)));
            thisPanel.alpha = Mathf.Lerp(0, 1, entryCurve.Evaluate(i));
            yield return 0;
        }

        // timeScale is restored from the selected entry of the game speed list, not set to a fixed
        // 1.
        Time.timeScale = GameManager.Instance.gameSpeeds[GameManager.Instance.currentGameSpeedIndex];
        GameManager.Instance.gameState = prevGameMode;
        gameObject.SetActive(false);
    }

    public void OnResume()
    {
        StartCoroutine(OffAnimation(0.25f));
    }

    public void OnMainMenu()
    {
        StartCoroutine(OffAnimation(0.5f));

        SandLGenration.Instance.parttenNo = Random.Range(0, SandLGenration.Instance.patternJsons.Count);
        BoardView.instace.SetMyPosition(0);
        SandLGenration.Instance.SetUpSnakeandLadder();
        GameManager.Instance.gameStart = false;
        GameManager.Instance.gameState = GameStatus.UIMode;
        GameManager.Instance.isWalking = false;
        DiceSwipeControl.Instance.isDiceThrowable = false;
        DiceSwipeControl.Instance.StopAllCoroutines();
        CameraScenematic.instance.StopAllCoroutines();
        GameManager.Instance.StopAllCoroutines();
        // The alpha view's coroutines are stopped before the new fade starts, so an earlier fade
        // cannot run alongside it.
        UIManager.Instance.alphaView.StopAllCoroutines();
        UIManager.Instance.scoreEffect.StopAllCoroutines();
        for (int i = 0; i < GameManager.Instance.characterPlacement.childCount; i++)
        {
            // Destroys every character model placed under characterPlacement.
            Destroy(GameManager.Instance.characterPlacement.GetChild(i).gameObject);
        }
       UIManager.Instance.alphaView.DoFadeInOutInTime(new GameObject[] { UIManager.Instance.mainView.gameObject },
                                                     new GameObject[] {UIManager.Instance.inGameView.gameObject,
                                                                       UIManager.Instance.inGameTimer.gameObject,
                                                                       UIManager.Instance.inGameView.sideStairPanel.gameObject },
                                                                       null, null,
                                                                       null, 1f, 0.1f);
        // The game speed is restored before the scene load.
        Time.timeScale = GameManager.Instance.gameSpeeds[GameManager.Instance.currentGameSpeedIndex];
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Puts the cinematic camera back at its local origin with no rotation and resets the dice
    /// camera's field of view to 43.
    /// </summary>
    public void ResetAll()
    {
        CameraScenematic.instance.thisTransform.localPosition = Vector3.zero;
        CameraScenematic.instance.thisTransform.localRotation = Quaternion.identity;
        DiceSwipeControl.Instance.dicePlayCam.fieldOfView = 43f;
    }
}
