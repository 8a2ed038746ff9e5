using UnityEngine;

/// <summary>
/// Camera rig child played by its Animator. The callers place the rig's parent; the snake camera
/// follows this transform.
/// </summary>
public class CinematicAnimator : MonoBehaviour
{
	public static CinematicAnimator Instance;

	Animator thisAnimator;

	void Awake ()
	{
		Instance = this;
		thisAnimator = GetComponent<Animator> ();
	}

	public void StartSnakeCinematics ()
	{
		thisAnimator.SetTrigger ("SnakeEntry");
	}

	public void SnakeExit ()
	{
		thisAnimator.SetTrigger ("SnakeExit");
	}
}
