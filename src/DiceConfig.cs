using UnityEngine;

/// <summary>
/// Holds the dice name shown by DiceSelectionScreen.
/// </summary>
public class DiceConfig : MonoBehaviour
{
    public string diceNAme;  
}
