/*
 * Public hooks that set the climbing and fallen flags, play footstep sounds and dust, and change
 * the global time scale. PlayerControl clears the same flags when it finds a snake or ladder.
 */
using UnityEngine;

public class ClimbAnimationControl : MonoBehaviour {

	public bool IsClimbing;
	public bool IsFallen;
	public ParticleSystem footStepDust;
	public Transform leftFootPoint;
	public Transform rightFootPoint;
	public void OnClimb()
	{
		IsClimbing = true;
	}

	public void OnDismount()
	{
		IsClimbing = false;
	}

	public void OnFallDown()
	{
		IsFallen = true;
	}

	public void leftFoot()
	{
		SoundManager.soundInstance.LeftFoot(transform);
	}

	/// <summary>
	/// Moves the one shared dust system to the left foot before replaying it, so a single particle
	/// system serves both feet.
	/// </summary>
	void PlayLeftDelayed()
	{

		footStepDust.transform.position = leftFootPoint.position;
		footStepDust.Play ();
	}
	
	void PlayRightDelayed()
	{
		
		footStepDust.transform.position = rightFootPoint.position;
		footStepDust.Play ();
	}
	
	public void rightFoot()
	{
		SoundManager.soundInstance.RightFoot(transform);
	}

	public void SlowDownTime()
	{
		// Slows the whole game to a tenth of normal speed. ResetTime restores the speed selected
		// in GameManager.
		Time.timeScale = 0.1f;
	}

	public void ResetTime()
	{
		// currentGameSpeedIndex must be a valid index into gameSpeeds.
		Time.timeScale = GameManager.Instance.gameSpeeds[GameManager.Instance.currentGameSpeedIndex];
	}

	public void PlayDust()
	{
		// Places the shared fall particles at the current player, not at this object.
		AnimationController.instance.boyFallParticles.transform.position = GameManager.Instance.currentPlayer.thisTransform.position;
		AnimationController.instance.boyFallParticles.SetActive(true);
	}
	public void Scream()
	{
		SoundManager.soundInstance.DoorClose(transform);
		SoundManager.soundInstance.Scared(transform,true);
	}
}
