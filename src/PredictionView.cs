/*
 * Each time the panel is enabled, it clears the number buttons and picks at random between a
 * yes/no question and a pick-numbers question. For yes/no, it draws a "category,question" entry
 * from PredictionManager's lists, fills placeholders through GenerateQuestion and stores the
 * generated values and current positions on PredictionManager. For numbers, it sets a random cap
 * that PredictionNumberselection.OnClick enforces through counter and maxSelectionCounter. Answers
 * are written back to PredictionManager, and GetSelectNumbers reports which buttons are on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prediction view.
/// This class is used to handle all the view for the prediction which has to be displayed
/// </summary>
public class PredictionView : MonoBehaviour
{
    public Text questionText;
    public Text maxNumbersText;
    public GameObject yesNoButtons;
    public PredictionNumberselection[] totalNumbers;
    public GameObject numberButtons;

    /// <summary>
    /// Number of buttons currently selected. PredictionNumberselection.OnClick raises and lowers it
    /// through UIManager2.instance.predictionPanel.
    /// </summary>
    public int counter;
    /// <summary>
    /// OnClick refuses a new selection once counter equals this. Only the numbers branch of
    /// OnEnable sets it, so a yes/no round keeps the previous value.
    /// </summary>
    public int maxSelectionCounter;
    public PredictionManager.QUESTION_CATEGORY questionCatagory;

    private int numbersSelected;
    private int maxCanBeSelect;
    /// <summary>
    /// A single list reused by GetSelectNumbers, so each call overwrites the result a caller got
    /// earlier.
    /// </summary>
    private List<int> predictionAnswerSelected;

    /// <summary>
    /// The list is created here because Awake runs before OnEnable, whose ResetSelection clears it.
    /// </summary>
    void Awake()
    {
        predictionAnswerSelected = new List<int>();
    }

    void OnEnable()
    {
        // The selection is cleared first, so buttons left on from an earlier round do not carry
        // over into the new question.
        ResetSelection();
        PredictionManager.Instance.ResetSelectedNumbers();
        // The integer Random.Range excludes its upper bound, so this yields 0 or 1 and each
        // category has an even chance.
        questionCatagory = UnityEngine.Random.Range( 0, 2 ) == 0 ? PredictionManager.QUESTION_CATEGORY.YES_NO : PredictionManager.QUESTION_CATEGORY.NUMBERS;
        if ( questionCatagory == PredictionManager.QUESTION_CATEGORY.YES_NO )
        {
            string tempQue;
            // Range questions are offered only when CheckIfAnyoneInRange is true, and even then
            // only half the time.
            if ( PredictionManager.Instance.CheckIfAnyoneInRange() )
            {
                if ( UnityEngine.Random.Range( 0, 2 ) == 1 )
                {
                    tempQue = PredictionManager.Instance.predictionRangeQuestions[
                    UnityEngine.Random.Range( 0, PredictionManager.Instance.predictionRangeQuestions.Count )
                    ];
                }
                else
                {
                    tempQue = PredictionManager.Instance.predictionQuestions[
                                    UnityEngine.Random.Range( 0, PredictionManager.Instance.predictionQuestions.Count )
                                ];
                }
            }
            else
            {
                tempQue = PredictionManager.Instance.predictionQuestions[
                                UnityEngine.Random.Range( 0, PredictionManager.Instance.predictionQuestions.Count )
                            ];
            }
            // Entries are split on commas: index 0 is the category and index 1 the question text.
            // Any text after a second comma is dropped.
            string questionCategory            = tempQue.Split( ',' )[0];
            string askedQuestion               = tempQue.Split( ',' )[1];
            PredictionManager.Instance.askedQuestionSubCategory = questionCategory;
            // The chained assignment shows the filled-in text and also stores the same string as
            // askedQuestion.
            questionText.text                                   = PredictionManager.Instance.askedQuestion = GenerateQuestion( questionCategory, askedQuestion );
            yesNoButtons.SetActive( true );
            numberButtons.SetActive( false );
            PredictionManager.Instance.askedQueCategory = PredictionManager.QUESTION_CATEGORY.YES_NO;
        }
        else
        {
            questionText.text  = "Number is going to be  : ";
            // Gives 1 to 4, since the upper bound is exclusive.
            maxCanBeSelect     = UnityEngine.Random.Range( 1, 5 );
            maxNumbersText.text = "You can select max of " + maxCanBeSelect + " numbers";
            maxSelectionCounter = maxCanBeSelect;
            yesNoButtons.SetActive( false );
            numberButtons.SetActive( true );
            PredictionManager.Instance.askedQueCategory = PredictionManager.QUESTION_CATEGORY.NUMBERS;
        }
    }

    void OnDisable()
    {

    }
    void Update()
    {
        // Pressing Space logs the currently selected numbers.
        if ( Input.GetKeyDown( KeyCode.Space ) )
        {
            List<int> selectedNumbers = GetSelectNumbers();
            for ( int i = 0 ; i < selectedNumbers.Count ; i++ )
            {
                Debug.Log( selectedNumbers[i] );
            }
        }
    }

    public void OnYesButton()
    {
        // Each answer button records the choice, hides the panel and sets isAnswerGiven.
        PredictionManager.Instance.answerInYes = true;
        Debug.Log( "Yes Button Clicked" );
        gameObject.SetActive( false );
        PredictionManager.Instance.isAnswerGiven = true;
    }

    public void OnNoButton()
    {
        PredictionManager.Instance.answerInYes = false;
        Debug.Log( "No Button Clicked" );
        gameObject.SetActive( false );
        PredictionManager.Instance.isAnswerGiven = true;
    }
    /// <summary>
    /// Gets the select numbers.
    /// </summary>
    /// <returns>The select numbers.</returns>
    public List<int> GetSelectNumbers()
    {
        // Button at index i stands for number i + 1, so selecting buttons 0 and 3 returns [1, 4].
        predictionAnswerSelected.Clear();
        for ( int i = 0 ; i < totalNumbers.Length ; i++ )
        {
            if ( totalNumbers[i].isSelected )
            {
                predictionAnswerSelected.Add( i + 1 );
            }
        }
        return predictionAnswerSelected;
    }

    private void ResetSelection()
    {
        predictionAnswerSelected.Clear();
        for ( int i = 0 ; i < totalNumbers.Length ; i++ )
        {
            // Forcing isSelected to true makes OnClick take its unselect branch, which greys the
            // text and decrements counter. With 6 buttons and counter at 0, counter would end at
            // -6, which is why it is zeroed afterwards.
            totalNumbers[i].isSelected = true;
            totalNumbers[i].OnClick();
        }
        counter = 0;
    }

    private string GenerateQuestion( string questionCategory, string askedQuestion )
    {
        string tempQuestion = askedQuestion;
        // The four Number categories, and any category not listed, return the question text
        // unchanged.
        switch ( questionCategory )
        {
            case "NumberOddPositive":
                break;
            case "NumberEvenPositive":
                break;
            case "NumberOddNegative":
                break;
            case "NumberEvenNegative":
                break;
            case "YesNoNumberMultiplier":
                // Range(2, 5) gives a multiplier of 2 to 4.
                PredictionManager.Instance.generatedSpecificNumber = UnityEngine.Random.Range( 2, 5 );
                tempQuestion     = askedQuestion.Replace( "specific-number", PredictionManager.Instance.generatedSpecificNumber.ToString() );
                break;
            case "YesNoReachPosMultiplier":
                PredictionManager.Instance.generatedSpecificNumber      = UnityEngine.Random.Range( 2, 5 );
                // The current stair position is kept as a snapshot next to the generated number.
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "specific-number", PredictionManager.Instance.generatedSpecificNumber.ToString() );
                break;
            case "YesNoReachDestinationSnake":
                // Only the current position is stored here; the question text is left as drawn.
                PredictionManager.Instance.generatedSpecificNumber      = GameManager.Instance.currentPlayer.currentStairPosition;
                break;
            case "YesNoReachDestinationLadder":
                PredictionManager.Instance.generatedSpecificNumber      = GameManager.Instance.currentPlayer.currentStairPosition;
                break;
            case "YesNoSamePosition":
                PredictionManager.Instance.generatedSpecificNumber      = GetOtherPlayerPosition();
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "other-player", GetOtherPlayerName() );
                break;
            case "YesNoReachExactly":
                // The current position plus a 1 to 6 step, capped at 100. For example, 97 plus 5
                // gives 102, which becomes 100.
                PredictionManager.Instance.generatedSpecificNumber = GameManager.Instance.currentPlayer.currentStairPosition + UnityEngine.Random.Range( 1, 7 );
                if ( PredictionManager.Instance.generatedSpecificNumber > 100 )
                {
                    PredictionManager.Instance.generatedSpecificNumber = 100;
                }
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "specific-number", PredictionManager.Instance.generatedSpecificNumber.ToString() );
                break;
            case "YesNoReachExactlyAhead":
                // If no player is within range, GetOtherPlayerPosition returns 0, so this becomes
                // 1. GetOtherPlayerName returns null, and String.Replace with a null value removes
                // the placeholder.
                PredictionManager.Instance.generatedSpecificNumber      = GetOtherPlayerPosition() + 1;
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "other-player", GetOtherPlayerName() );
                break;
            case "YesNoReachExacltyBehind":
                // Uses the same lookup as the ahead case, but one stair behind. With no player in
                // range this becomes -1.
                PredictionManager.Instance.generatedSpecificNumber      = GetOtherPlayerPosition() - 1;
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "other-player", GetOtherPlayerName() );
                break;
            case "YesNoReachAheadOfNumber":
                // Adds 1 to 4 and caps at 99 rather than 100. For example, 97 plus 4 gives 101,
                // which becomes 99.
                PredictionManager.Instance.generatedSpecificNumber = GameManager.Instance.currentPlayer.currentStairPosition + UnityEngine.Random.Range( 1, 5 );
                if ( PredictionManager.Instance.generatedSpecificNumber > 99 )
                {
                    PredictionManager.Instance.generatedSpecificNumber = 99;
                }
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "specific-number", PredictionManager.Instance.generatedSpecificNumber.ToString() );
                break;
            case "YesNoReachBehindOfNumber":
                PredictionManager.Instance.generatedSpecificNumber = GameManager.Instance.currentPlayer.currentStairPosition + UnityEngine.Random.Range( 1, 7 );
                if ( PredictionManager.Instance.generatedSpecificNumber > 100 )
                {
                    PredictionManager.Instance.generatedSpecificNumber = 100;
                }
                PredictionManager.Instance.currentPlayerStairPosition   = GameManager.Instance.currentPlayer.currentStairPosition;
                tempQuestion                                            = askedQuestion.Replace( "specific-number", PredictionManager.Instance.generatedSpecificNumber.ToString() );
                break;
        }
        return tempQuestion;
    }

    string GetOtherPlayerName()
    {
        // Returns the name of the first player in Players order who is 1 to 5 stairs ahead of the
        // current player. From stair 10, a player on 13 matches but one on 16 does not. The
        // current player never matches, since the comparison is strict.
        int currentPlayerPos = GameManager.Instance.currentPlayer.currentStairPosition;
        for ( int i = 0 ; i < GameManager.Instance.Players.Count ; i++ )
        {
            if ( GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition > currentPlayerPos &&
            GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition < currentPlayerPos + 6 )
            {
                return GameManager.Instance.Players[i].GetComponent<PlayerControl>().name;
            }
        }
        return null;
    }

    int GetOtherPlayerPosition()
    {
        // Uses the same window and order as GetOtherPlayerName, so both methods pick the same
        // player, with 0 when none qualifies.
        int currentPlayerPos = GameManager.Instance.currentPlayer.currentStairPosition;
        for ( int i = 0 ; i < GameManager.Instance.Players.Count ; i++ )
        {
            if ( GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition > currentPlayerPos &&
            GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition < currentPlayerPos + 6 )
            {
                return GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition;
            }
        }
        return 0;
    }
}
