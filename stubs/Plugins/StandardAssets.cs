// Stand-in for Unity Standard Assets: CharacterMotor and the ScreenOverlay image effect hold their settings.
using UnityEngine;

public class CharacterMotorMovement { public float gravity = 10f; }

public class CharacterMotor : MonoBehaviour { public CharacterMotorMovement movement = new CharacterMotorMovement(); }

public class ScreenOverlay : MonoBehaviour { public float intensity = 1f; }
