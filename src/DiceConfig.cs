using UnityEngine;

/// <summary>
/// Holds the dice name shown by DiceSelectionScreen, and the die it stands for in DataManagaer.currentDice.
/// </summary>
public class DiceConfig : MonoBehaviour
{
    public string diceNAme;  
    public int diceID;
}
