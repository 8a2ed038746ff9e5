/*
 * Holds scene references to the UI panels and exposes them through a static instance set in Awake,
 * so other scripts reach the panels after that. It also runs small tweens: MoveAnObject and
 * ScaleAnObject start coroutines that ease a transform's local position and scale, or its scale
 * alone, toward a target along diceRollCurve. The scale tween can deactivate the object
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class UIManager2 : MonoBehaviour {
    
    public static UIManager2 instance;
    public HomePanelView homePanel;
    public ModeSelectionView modeSelectionPanel;
    public SettingPanelView settingPanel;
    public DiceSelectionView diceSelectionPanel;
    public CharacterSelectionView characterSelectionPanel;
    public PopUpView popUpPanel;
    public PredictionView predictionPanel;
    public PredictionResultPanel predictionResultPanel;
    public GamePlayView gamePlayPanel;
    public InAppView inAppPanel;
    public TowerSelectionView towerSelectionPanel;
    public UpgradesView shopPanel;
    public ScoreEffectView scoreEffectPanel;
    public UserNameView userNamePanel;
    public AnimationCurve diceRollCurve;
    public GameObject boy;
    public GameObject photonManagerPrefab;


	// Use this for initialization

    void Awake()
    {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void MoveAnObject(Transform objectToMove, Vector3 targetPosition,Vector3 targetScale , float time = 0.5f)
    {
        StartCoroutine(MoveObject(objectToMove,targetPosition,targetScale,time));
    }

    public void ScaleAnObject(Transform objectToScale , Vector3 targetScale , bool canDeactivate = false , float time = 0.5f)
    {
        StartCoroutine(ScaleUpAnyObject(objectToScale, targetScale,canDeactivate, time));
    }

    IEnumerator MoveObject(Transform objectToMove, Vector3 targetPosition,Vector3 targetScale, float time)
    {
        float i = 0.0f;
        // Start values are captured once, so each frame blends between fixed endpoints instead of
        // compounding.
        Vector3 tempPosition = objectToMove.localPosition;
        Vector3 tempScale = objectToMove.localScale;
        while (i < 1.0f)
        {
            // With time 0.5 at 60 frames per second, i grows by about 0.033 a frame, and the loop
            // ends after about 30 frames.
            i += Time.deltaTime / time;
            objectToMove.localPosition = Vector3.Lerp(tempPosition, targetPosition, diceRollCurve.Evaluate(i));
            objectToMove.localScale = Vector3.Lerp(tempScale, targetScale, diceRollCurve.Evaluate(i));
            yield return 0;
        }
    }


    IEnumerator ScaleUpAnyObject(Transform objectToScale , Vector3 targetScale , bool canDeactivate = false , float time = 0.5f)
    {
        float i = 0.0f;
        Vector3 tempScale = objectToScale.transform.localScale;
        while (i < 1.0f)
        {
            i += Time.deltaTime / time;
            objectToScale.localScale = Vector3.Lerp(tempScale, targetScale, diceRollCurve.Evaluate(i));
            yield return 0;
        }

        // Deactivation waits until the scale tween ends, which lets panels collapse before they
        // disappear.
        if (canDeactivate)
        {
            objectToScale.gameObject.SetActive(false);
        }

    }


}
