/*
 * Base for the player components that turns an AnimatorState value into a named Animator trigger
 * and records the last state requested. thisAnimator must be set, either through
 * InitializeAnimator or in the inspector, before ChangeAnimatorState runs.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    /// <summary>
    /// Each value maps to exactly one trigger string in ChangeAnimatorState. A value added without
    /// a matching case fires no trigger and is only recorded.
    /// </summary>
    public enum AnimatorState
    {
        idle,
        walk,
        back,
        stop,
        fall,
        win,
        stopIdel,
        FlyTake,
        FlyLand
    }
    public void InitializeAnimator(Animator anim)
    {        
        thisAnimator = anim;
    }

    public void ChangeAnimatorState(AnimatorState state)
    {
        switch (state)
        {
            case AnimatorState.idle:
                thisAnimator.SetTrigger("idle");
                break;
            case AnimatorState.walk:
                thisAnimator.SetTrigger("isWalking");
                break;
            case AnimatorState.back:
                thisAnimator.SetTrigger("isBack");
                break;
            case AnimatorState.stop:
                thisAnimator.SetTrigger("stop");
                break;
            case AnimatorState.fall:
                thisAnimator.SetTrigger("IsFallDown");
                break;
            case AnimatorState.win:
                thisAnimator.SetTrigger("IsWin");
                break;
            case AnimatorState.stopIdel:
                thisAnimator.SetTrigger("stopIdle");
                break;


            case AnimatorState.FlyTake:
                thisAnimator.SetTrigger("FlyTake");
                break;
            case AnimatorState.FlyLand:
                thisAnimator.SetTrigger("FlyLand");
                break;
        }

        // Recorded for every call, so GetState reports the last request rather than what the
        // Animator is actually playing.
        currentState = state;
    }


    public AnimatorState GetState()
    {
        return currentState;
    }

    public Animator thisAnimator;
    public ClimbAnimationControl climbController;
    public PlayerIKController ikController;

    /// <summary>
    /// Not serialized. Subclasses assign it, as PlayerControl does in Start.
    /// </summary>
    internal Transform thisTransform;
    internal AnimatorState currentState;
}
