/*
 * Singleton holding the shared animation curves and the active ladder behaviour. When
 * `PlayerControl.ladderAtThisPos` fires, it replaces the ladder component with a new
 * `DefaultLadder`, initializes it and starts its climb.
 */
using UnityEngine;

public class LadderController : MonoBehaviour
{

	public static LadderController instance;

	public AnimationCurve ladderClimbCurve;
	public AnimationCurve ladderDistanceCurve;
	private ILadder ladder;

	void Start ()
	{
		instance = this;
		PlayerControl.ladderAtThisPos += LadderAtPosition;
	}

	void OnDestroy ()
	{
		PlayerControl.ladderAtThisPos -= LadderAtPosition;
	}

	public void SetLadderBehaviour<T> ()
	{
		if (ladder != null)
		{
			ladder.Destroy ();
			ladder = null;
		}

		// `T` must implement `ILadder`, or the cast fails. The new component is added to this
		// `GameObject` and initialized at once.
		ladder = (ILadder)gameObject.AddComponent (typeof(T));
		InitializeLadder ();
	}

	public void InitializeLadder ()
	{
		ladder.InitializeLadder ();
	}

	public void LadderAtPosition()
	{
		if (ladder != null)
		{
			ladder.Destroy ();
		}
		SetLadderBehaviour<DefaultLadder> ();
		ladder.ClimbLadder ();
	}



}
