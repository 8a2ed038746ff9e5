using UnityEngine;

/// <summary>
/// Base of the menu dice that turn on their own.
/// </summary>
public class DiceRotate : MonoBehaviour
{
}
