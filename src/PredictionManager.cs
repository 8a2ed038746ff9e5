/*
 * Holds the state of one dice-roll prediction and scores it. Awake registers the static Instance
 * and fills two lists of "key,question" strings. The key before the comma is what
 * IsPredictionAnswerCorrect switches on through askedQuestionSubCategory. Scoring reads
 * lastGeneratedDiceNumber, answerInYes, generatedSpecificNumber and currentPlayerStairPosition, so
 * these must be filled before the result panel asks. NUMBERS questions pass when the roll is among
 * the numbers picked in the prediction panel. Yes/no questions pass when the player's yes or no
 * matches the truth of the keyed condition. ResetSelectedNumbers clears everything for the next
 * round.
 */
using System.Collections.Generic;
using UnityEngine;

public class PredictionManager : MonoBehaviour 
{
    public enum QUESTION_CATEGORY
    {
        NUMBERS = 0,
        YES_NO,
    }

    /// <summary>
    /// Candies shown on a correct prediction, 30 unless set in the inspector.
    /// </summary>
    public int rewardsOnTruePrediction = 30;
    public int predictionForPlayerNum;
    public int lastGeneratedDiceNumber;

    public List<int> predictedNumbers;

    public List<string> predictionQuestions;
    public List<string> predictionRangeQuestions;
    public string askedQuestionSubCategory;
    public string askedQuestion;
    public bool answerInYes;
    public int generatedSpecificNumber;
    public int currentPlayerStairPosition;
    public bool isAnswerGiven;

    public static PredictionManager Instance;
    public QUESTION_CATEGORY askedQueCategory;

    private void Awake()
    {
        // Any later instance's Awake replaces this reference.
        Instance = this;
        predictedNumbers = new List<int>();
        SetPredictionQuestions();
    }

    public void ResetSelectedNumbers()
    {
        isAnswerGiven = false;
        answerInYes = false;
        // The chained assignment zeroes both the specific number and the stair position.
        generatedSpecificNumber = currentPlayerStairPosition = 0;
        // Empties the current list in place. It may be the panel's list, because scoring swaps in
        // that reference.
        predictedNumbers.RemoveRange(0, predictedNumbers.Count);
    }

    public bool IsPredictionAnswerCorrect()
    {
        // Replaces the list with the panel's current selection before scoring, so only what the
        // panel holds now counts.
        predictedNumbers = UIManager2.instance.predictionPanel.GetSelectNumbers();
        
        // The category comes from the prediction panel, not from askedQueCategory.
        if (UIManager2.instance.predictionPanel.questionCatagory == QUESTION_CATEGORY.NUMBERS)
        {
            // For example, picks {2, 5} with roll 5 give true. Roll 3 falls through to the final
            // false.
            if (predictedNumbers.Contains(lastGeneratedDiceNumber))
            {
                return true;
            }
        }
        else
        {
            // Every case returns true exactly when answerInYes agrees with that case's condition,
            // and false otherwise.
            switch(askedQuestionSubCategory)
            {
                case "NumberOddPositive": Debug.Log("1");
                    // Odd means % 2 != 0. For example, roll 3 with yes is correct, and roll 4 with
                    // no is correct.
                    if ((lastGeneratedDiceNumber % 2 != 0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((lastGeneratedDiceNumber % 2 == 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "NumberEvenPositive":
					Debug.Log("2");
                    // Mirror of the odd case: roll 4 with yes is correct, and roll 3 with no is
                    // correct.
                    if ((lastGeneratedDiceNumber % 2 == 0 ) && answerInYes)
                    {
                        return true;
                    }
                    else if ((lastGeneratedDiceNumber % 2 != 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "NumberOddNegative": Debug.Log("3");
                    // Negated wording flips the test: yes is correct on an even roll, for example
                    // roll 2.
                    if ((lastGeneratedDiceNumber % 2 == 0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((lastGeneratedDiceNumber % 2 != 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "NumberEvenNegative": Debug.Log("4");
                    // Negated wording: yes is correct on an odd roll, for example roll 5, and no
                    // is correct on an even one.
                    if ((lastGeneratedDiceNumber % 2 != 0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((lastGeneratedDiceNumber % 2 == 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoNumberMultiplier": Debug.Log("5");
                    // True when the roll is a multiple of generatedSpecificNumber. For example,
                    // specific 3 and roll 6 with yes is correct. A specific number of 0 makes %
                    // throw a DivideByZeroException.
                    if (((lastGeneratedDiceNumber % generatedSpecificNumber) == 0) && answerInYes)
                    {
                        return true;
                    }
                    else if (((lastGeneratedDiceNumber % generatedSpecificNumber) != 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachPosMultiplier": Debug.Log("6");
                    // Adds the roll to the current stair first. For example, stair 10, roll 5 and
                    // specific 5 give 15 % 5 == 0, so yes is correct.
                    if ((((currentPlayerStairPosition + lastGeneratedDiceNumber) % generatedSpecificNumber) == 0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((((currentPlayerStairPosition + lastGeneratedDiceNumber) % generatedSpecificNumber) != 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachDestinationSnake": Debug.Log("7");
                    // The landing stair here is generatedSpecificNumber plus the roll, and any
                    // nonzero snake lookup counts as a snake.
                    if ((SandLGenration.Instance.CheckForSnakePostion(generatedSpecificNumber + lastGeneratedDiceNumber)!=0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((SandLGenration.Instance.CheckForSnakePostion(generatedSpecificNumber + lastGeneratedDiceNumber) == 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachDestinationLadder": Debug.Log("8");
                    // Same shape as the snake case, using the ladder lookup on
                    // generatedSpecificNumber plus the roll.
                    if ((SandLGenration.Instance.CheckForLadderPostion(generatedSpecificNumber + lastGeneratedDiceNumber) != 0) && answerInYes)
                    {
                        return true;
                    }
                    else if ((SandLGenration.Instance.CheckForLadderPostion(generatedSpecificNumber + lastGeneratedDiceNumber) == 0) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoSamePosition":
                    Debug.Log("9");
                    // Equality between generatedSpecificNumber and stair plus roll. For example,
                    // specific 14, stair 10 and roll 4 make yes correct.
                    if ((generatedSpecificNumber == (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber != (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachExactly":
                    Debug.Log("10");
                    // Same equality test as YesNoSamePosition.
                    if ((generatedSpecificNumber == (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber != (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachExactlyAhead":
                    Debug.Log("11");
                    // Also the same equality test, with no offset applied.
                    if ((generatedSpecificNumber == (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber != (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachExacltyBehind":
                    Debug.Log("12");
                    // Also the same equality test, with no offset applied.
                    if ((generatedSpecificNumber == (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber != (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachAheadOfNumber":
                    Debug.Log("13");
                    // The comparisons are strict. If the landing equals the specific number
                    // neither branch matches and the result is false either way, for example
                    // specific 20, stair 15, roll 5.
                    if ((generatedSpecificNumber < (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber > (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                case "YesNoReachBehindOfNumber":  
                    Debug.Log("14");
                    // Mirror of the ahead case. An exact hit on the specific number again scores
                    // false for both answers.
                    if ((generatedSpecificNumber > (currentPlayerStairPosition + lastGeneratedDiceNumber)) && answerInYes)
                    {
                        return true;
                    }
                    else if ((generatedSpecificNumber < (currentPlayerStairPosition + lastGeneratedDiceNumber)) && !answerInYes)
                    {
                        return true;
                    }
                    else
                        return false;

                // A null or unrecognized key scores false.
                default:
                    return false;
            }
        }

        // Reached only by a NUMBERS question whose picks miss the roll.
        return false;
    }

    public bool CheckIfAnyoneInRange()
    {
        // Looks for any player 1 to 6 stairs ahead of the current player. For example, own stair
        // 20 with another player at 26 gives true, but at 27 it does not. The current player's own
        // difference of 0 never counts.
        int ownStairPosition = GameManager.Instance.currentPlayer.currentStairPosition;
        for(int i = 0; i < GameManager.Instance.Players.Count; i++)
        {
            int stairsAhead = GameManager.Instance.Players[i].GetComponent<PlayerControl>().currentStairPosition - ownStairPosition;
            if (stairsAhead > 0 && stairsAhead < 7)
            {
                return true;
            }
        }
        return false;
    }

    void SetPredictionQuestions()
    {
        // Each entry is "key,text", and the key must match a switch label in
        // IsPredictionAnswerCorrect exactly, or scoring falls to the default false.
        predictionQuestions = new List<string>();
        predictionQuestions.Add("NumberOddPositive,Is number going to odd?");//1
        predictionQuestions.Add("NumberEvenPositive,Is number going to even?");//2
        predictionQuestions.Add("NumberOddNegative,Is number not going to odd?");//3

        predictionQuestions.Add("NumberEvenNegative,Is number not going to even?");//4  
        predictionQuestions.Add("YesNoNumberMultiplier,Will number be multiplier of specific-number?");//5
        predictionQuestions.Add("YesNoReachPosMultiplier,Will player reach to position at multiplier of specific-number?");//6
        predictionQuestions.Add("YesNoReachDestinationLadder,Will player reach to Ladder?");//7
        predictionQuestions.Add("YesNoReachDestinationSnake,Will player reach to Snake?");//8

        predictionQuestions.Add("YesNoReachExactly,Will player reach at specific-number?");//9
        predictionQuestions.Add("YesNoReachAheadOfNumber,Will player reach to ahead of specific-number?");//10
        predictionQuestions.Add("YesNoReachBehindOfNumber,Will player reach to behind of specific-number?");//11

        // Kept in a separate list from predictionQuestions.
        predictionRangeQuestions = new List<string>();
        predictionRangeQuestions.Add("YesNoSamePosition,Will player has same position as other-player?");
        predictionRangeQuestions.Add("YesNoReachExacltyBehind,Will player reach to exactly behind of other-player?");
        predictionRangeQuestions.Add("YesNoReachExactlyAhead,Will player reach to exactly ahead of other-player?");
    }
}
