/*
 * Cycles three dice through three fixed points, the middle one holding the selected die. Each
 * arrow press starts 0.2-second moves that carry every die to a neighbouring point, growing the
 * one that enters the middle to scale 2.5 and setting the others to 1. The dice are reparented at
 * once. The die now in the middle is published immediately as the current die in DataManagaer.
 * Opening and closing slide the top and bottom panels 300 units in or out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DiceSelectionScreen : MonoBehaviour, IScreenTransition
{
    #region Singleton
    public static DiceSelectionScreen instance;
    #endregion

    #region PublicVariables
    /// <summary>
    /// Three slots, with index 1 as the middle, selected one; the code reads each slot's first
    /// child as its die.
    /// </summary>
    public Transform[] DicePoints;      
    public AnimationCurve animationCurve;
    public Transform currentSelectedDice;
    public Text diceName;
    
    public RectTransform topPanel;
    public RectTransform bottomPanel;
    public RectTransform middlePanel;
    #endregion

    #region PrivateVariables    
    Vector2 initialTopPanelPosition;
    Vector2 initialBottomPanelPosition;
    Vector3 initialMiddlePanelScale;   
    #endregion

    #region InterFaceImplementation
    public void OpenThisScreen(float animationTime)
    {
        gameObject.SetActive(true);
        HandleOpenAnimation(animationTime);
    }

    public void CloseThisScreen(float animationTime)
    {
        HandleCloseAnimation(animationTime);
    }
    #endregion

    void Awake()
    {
        // Resting positions are stored once, so the slide animations can be offsets from them.
        instance = this;
        initialTopPanelPosition = topPanel.anchoredPosition;
        initialBottomPanelPosition = bottomPanel.anchoredPosition;
        initialMiddlePanelScale = middlePanel.localScale;        
    }

    void OnEnable()
    {
        // Re-reads the middle slot each time the screen is shown, so the die left there last time
        // stays selected.
        SetCurrentSelectedDice();
    }

    void OnDisable()
    {
      
    }

    public void OnDiceLeftButtonPressed()
    {
        // Left press: the die in slot 0 goes to 2, 1 goes to 0, and 2 goes to 1, and the newcomer
        // in the middle is scaled to 2.5.
        StartCoroutine(MoveDice(DicePoints[0].GetChild(0), DicePoints[2].position, new Vector3(1, 1, 1), 0.2f));
        StartCoroutine(MoveDice(DicePoints[1].GetChild(0), DicePoints[0].position, new Vector3(1, 1, 1), 0.2f));
        StartCoroutine(MoveDice(DicePoints[2].GetChild(0), DicePoints[1].position, new Vector3(2.5f, 2.5f, 2.5f), 0.2f));
        // Reparenting happens at once while the moves run; transform.parent keeps world position,
        // so the slides are undisturbed. The order works because a reparented die becomes the last
        // child. After this line, slot 2 holds its own die at index 0 and the moved one at index
        // 1, so the third line still picks the original.
        DicePoints[0].GetChild(0).parent = DicePoints[2];
        DicePoints[1].GetChild(0).parent = DicePoints[0];
        DicePoints[2].GetChild(0).parent = DicePoints[1];
        // The selection updates now, before the dice finish moving.
        SetCurrentSelectedDice();
    }

    public void OnDiceRightButtonPressed()
    {
        // Mirror of the left press: the die in slot 2 goes to 0, 1 goes to 2, and 0 goes to 1,
        // with the same child-order reasoning.
        StartCoroutine(MoveDice(DicePoints[2].GetChild(0), DicePoints[0].position, new Vector3(1, 1, 1), 0.2f));
        StartCoroutine(MoveDice(DicePoints[1].GetChild(0), DicePoints[2].position, new Vector3(1, 1, 1), 0.2f));
        StartCoroutine(MoveDice(DicePoints[0].GetChild(0), DicePoints[1].position, new Vector3(2.5f, 2.5f, 2.5f), 0.2f));
        DicePoints[2].GetChild(0).parent = DicePoints[0];
        DicePoints[1].GetChild(0).parent = DicePoints[2];
        DicePoints[0].GetChild(0).parent = DicePoints[1];
        SetCurrentSelectedDice();
    }

    public Transform GetCurrentDice()
    {
        return currentSelectedDice;
    }


    void HandleOpenAnimation(float animationTime)
    {
        // The top panel enters from 300 units above and the bottom panel from 300 below.
        StartCoroutine(PerformPositionAnimation(topPanel, initialTopPanelPosition - new Vector2(0, -300), initialTopPanelPosition, animationTime));
        StartCoroutine(PerformPositionAnimation(bottomPanel, initialBottomPanelPosition - new Vector2(0, 300), initialBottomPanelPosition, animationTime));        
    }



    void HandleCloseAnimation(float animationTime)
    {
        StartCoroutine(PerformPositionAnimation(topPanel, initialTopPanelPosition, initialTopPanelPosition - new Vector2(0, -300), animationTime));
        StartCoroutine(PerformPositionAnimation(bottomPanel, initialBottomPanelPosition, initialBottomPanelPosition - new Vector2(0, 300), animationTime));        
        // Deactivates only after the slide-out finishes.
        StartCoroutine(CloseAfter(animationTime));
    }

   
    /// <summary>
    /// Reads the middle slot only; it must contain a dice with DiceConfig. That die becomes the current die
    /// and the one GetCurrentDice returns.
    /// </summary>
    void SetCurrentSelectedDice()
    {
        currentSelectedDice = DicePoints[1].GetChild(0);
        diceName.text = DicePoints[1].GetChild(0).GetComponent<DiceConfig>().diceNAme;
        // DataManagaer receives the DiceConfig ID, not the name.
        Singleton<DataManagaer>.Instance.currentDice = DicePoints[1].GetChild(0).GetComponent<DiceConfig>().diceID;
    }
    void DestroyChild(Transform t)
    {
        if (t.childCount > 0)
            Destroy(t.GetChild(0).gameObject);
    }

    IEnumerator MoveDice(Transform dice, Vector3 toPosition, Vector3 toScale, float animationTime)
    {
        float i = 0;
        float rate = 1 / animationTime;
        Vector3 inititalPosition = dice.position;
        Vector3 inititalScale = dice.localScale;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            // Position and scale share one curve value each frame, so they arrive together;
            // Vector3.Lerp clamps the factor at 1.
            dice.position = Vector3.Lerp(inititalPosition, toPosition, animationCurve.Evaluate(i));
            dice.localScale = Vector3.Lerp(inititalScale, toScale, animationCurve.Evaluate(i));
            yield return 0;
        }
    }

    IEnumerator ResetDiceRotation(Transform character, float time)
    {
        yield return new WaitForSeconds(time);
    }

    IEnumerator PerformPositionAnimation(RectTransform target, Vector2 moveFrom, Vector2 moveTo, float animationTime)
    {
        float i = 0;
        float rate = 1 / animationTime;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            target.anchoredPosition = Vector2.Lerp(moveFrom, moveTo, animationCurve.Evaluate(i));
            yield return 0;
        }
    }

    IEnumerator PerformScaleAnimation(RectTransform target, Vector2 scaleFrom, Vector2 scaleTo, float animationTime)
    {
        float i = 0;
        float rate = 1 / animationTime;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            target.localScale = Vector3.Lerp(scaleFrom, scaleTo, animationCurve.Evaluate(i));
            yield return 0;
        }
    }

    IEnumerator CloseAfter(float animationTime)
    {
        yield return new WaitForSeconds(animationTime);
        gameObject.SetActive(false);
    }
}
