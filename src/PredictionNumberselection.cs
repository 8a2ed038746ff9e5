using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prediction numberselection.
/// </summary>
public class PredictionNumberselection : MonoBehaviour
{
    public Text numbers;
    public bool isSelected;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On click.
    /// </summary>
    public void OnClick()
    {
        //If it is alrady selected then unselect it.
        if ( isSelected )
        {
            // A deselect always lowers the shared counter, so a selected item must never be
            // deselected without this path.
            UIManager2.instance.predictionPanel.counter--;
            numbers.color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
            isSelected = false;
        }
        //Only up to maxSelectionCounter numbers can be selected, check for that.
        else if ( UIManager2.instance.predictionPanel.counter != UIManager2.instance.predictionPanel.maxSelectionCounter )
        {
            PredictionManager.Instance.isAnswerGiven = true;
            UIManager2.instance.predictionPanel.counter++;
            numbers.color = new Color( 1, 1, 1, 1 );
            isSelected = true;
        }
    }
}
