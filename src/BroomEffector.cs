using UnityEngine;

/// <summary>
/// The broomstick a piece rides; its first child is the camera's target.
/// </summary>
public class BroomEffector : MonoBehaviour
{
	public Transform thisTransform;

	void Awake ()
	{
		// Cached in Awake, so it is set as soon as Instantiate returns.
		thisTransform = transform;
	}
}
