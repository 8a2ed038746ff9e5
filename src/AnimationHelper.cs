using UnityEngine;

/// <summary>
/// Plays the show and hide animations (about 0.3 s) of its object through the Animator on it.
/// AnimateOut leaves the object active.
/// </summary>
public class AnimationHelper : MonoBehaviour
{
	public void AnimateIn ()
	{
		gameObject.SetActive (true);
		GetComponent<Animator> ().SetBool ("canOpen", true);
	}

	public void AnimateOut ()
	{
		GetComponent<Animator> ().SetBool ("canOpen", false);
	}
}
