using UnityEngine;

/// <summary>
/// Individual dice.
/// </summary>
public class IndividualDice : MonoBehaviour
{
    //This currentDiceNumber indicates the current dice position
    public int currentDiceNumber;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On right arrow.
    /// </summary>
    public void OnRightArrow()
    {
        // Steps right through the selection positions and wraps from the last one back to 0.
        currentDiceNumber++;
        if ( currentDiceNumber == UIManager2.instance.diceSelectionPanel.positions.Length )
        {
            currentDiceNumber = 0;
        }
        CheckForCurrentDiceAndMove( currentDiceNumber );
    }
    /// <summary>
    /// On left arrow.
    /// </summary>
    public void OnLeftArrow()
    {
        // Steps left and wraps from 0 to the last position.
        currentDiceNumber--;
        if ( currentDiceNumber < 0 )
        {
            currentDiceNumber = UIManager2.instance.diceSelectionPanel.positions.Length - 1;
        }
        CheckForCurrentDiceAndMove( currentDiceNumber );
    }
    /// <summary>
    /// Checks for current dice and move accordingly.
    /// </summary>
    /// <param name="currentDiceNumber">Current dice number.</param>
    private void CheckForCurrentDiceAndMove( int currentDiceNumber )
    {
        //Current dice is special so it is scaled by three and special dice animation will be played
        if ( currentDiceNumber == 1 )
        {
            UIManager2.instance.MoveAnObject(
                objectToMove: transform,
                targetPosition : UIManager2.instance.diceSelectionPanel.positions[currentDiceNumber],
                targetScale : Vector3.one * 3
            );
            UIManager2.instance.diceSelectionPanel.currentDice = transform;
            UIManager2.instance.diceSelectionPanel.currentDiceRigidbody = GetComponent<Rigidbody>();
        }
        //Other dices are just scaled by one so that they are mini dice.
        else
        {
            UIManager2.instance.MoveAnObject(
                objectToMove: transform,
                targetPosition : UIManager2.instance.diceSelectionPanel.positions[currentDiceNumber],
                targetScale : Vector3.one
            );
        }
    }
}
