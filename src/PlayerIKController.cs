using UnityEngine;

/// <summary>
/// Foot placement of a piece; the pieces carry it for their animator.
/// </summary>
public class PlayerIKController : MonoBehaviour
{
}
