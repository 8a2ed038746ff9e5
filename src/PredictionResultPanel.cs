/*
 * Result popup that scores the prediction each time it is enabled. It shows green success text
 * with the reward, or red failure text. The OK button hides it, so showing it again scores again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PredictionResultPanel : MonoBehaviour 
{
    public Text predictionResultText;

	void Start () {
	
	}

    private void OnEnable()
    {
        // Scoring runs in OnEnable, so the roll and the answer must already be stored in
        // PredictionManager.
        bool isCorrect = PredictionManager.Instance.IsPredictionAnswerCorrect();
        Debug.Log("Is Answer Correct  : " + isCorrect);

        if(isCorrect)
        {
            predictionResultText.color = Color.green;
            predictionResultText.text = "CONGRATULATIONS!!!\n\nYour Prediction is Correct.\nYou've Got " + PredictionManager.Instance.rewardsOnTruePrediction + " Candies.";
        }
        else
        {
            predictionResultText.color = Color.red;
            predictionResultText.text = "Your Prediction is Wrong.\nTry Again.";
        }
    }

    public void OnOkButton()
    {
        gameObject.SetActive(false);
    }
}
