/*
 * Drives one board player. Static events from GameManager and AnimationController reach every
 * instance, and each instance acts only when the id matches its playerId. A move request starts a
 * coroutine that aims the camera, walks the stairs through PlayerMovements.MovePlayer, waits half
 * a second, and then checks the current stair for a snake or ladder. When it finds one it raises
 * the matching static event. Otherwise, if no power-up is active, it raises myTurnOver. Trigger
 * colliders named with stair numbers keep currentStairPosition up to date while the player walks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : PlayerMovements
{
    internal string playerTag="Player";
    public delegate void SnakeAtPosition();
    /// <summary>
    /// These events are static, so subscribers hear them for every player and receive no player id.
    /// </summary>
    public static event SnakeAtPosition snakeAtThisPos;

    public delegate void LadderAtPosition();
    public static event LadderAtPosition ladderAtThisPos;

    public delegate void TurnOver();
    public static event TurnOver myTurnOver;

    public delegate void ChangeCameraTarget(Transform thisTransform, int from, int to);
    public static event ChangeCameraTarget changeCameraTraget;

    public delegate void ChangeCameraMode(CameraScenematic.CameraMode mode);
    public static event ChangeCameraMode changeCamera;


    public static void RaiseOnChangeCameraMode(CameraScenematic.CameraMode mode)
    {
        // C# lets only the declaring class invoke an event, so this wrapper lets other classes
        // raise changeCamera.
        changeCamera(mode);
    }
    public Transform wingReference;
    public Transform capReference;
    public List<GameObject> clothesRef;

	void Start()
	{
		thisTransform = transform;
		thisCharacterController = GetComponent<CharacterController>();
	}
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps disabled or destroyed players off the
    /// static events.
    /// </summary>
    private void OnEnable()
    {
        GameManager.initializeWaypointToAllCharacter += InititalizeWayPoints;
        GameManager.movePlayerTowards += MovePlayer;

        AnimationController.changeCharacterState += ChangeAnimState;
        AnimationController.throwPlayer += ThrowPlayer;
    }

    private void OnDisable()
    {
        GameManager.initializeWaypointToAllCharacter -= InititalizeWayPoints;
        GameManager.movePlayerTowards -= MovePlayer;




        AnimationController.changeCharacterState -= ChangeAnimState;
        AnimationController.throwPlayer -= ThrowPlayer;
    }

    private void OnTriggerEnter(Collider collideObj)
    {
        // Every trigger this player enters must be named with a stair number, because int.Parse
        // throws a FormatException on any other name. This is how the walk loop learns that a
        // stair was reached.
        currentStairPosition = int.Parse(collideObj.name);
        UIManager2.instance.gamePlayPanel.SetCurrentStairStatus(currentStairPosition);

    }

    public void ThrowPlayer(int id,float t)
    {
        // Every player receives the broadcast, and only the one with the matching id is thrown.
        if (id == playerId)
        {
            ThrowPlayerOuttaDoor(t);
        }       
    }

    public void ChangeAnimState(int id, AnimatorState state)
    {
        
        if (id == playerId)
        {
            ChangeAnimatorState(state);
        }
    }
    public void InititalizeWaypoint(Transform stair)
    {
        InititalizeWayPoints(stair);
    }

    public void MovePlayer(int moveThresh,int playerId)
    {
        if (playerId == this.playerId)
        {
            // The coroutine runs on this component, so disabling the player stops the move
            // part-way.
            StartCoroutine(MovePlayerTowards(moveThresh));
        }
    }
    public static void RaiseTurnOver()
    {
        if (myTurnOver != null)
        {
            myTurnOver();
        }

    }

    public  void SetupCloth(){
		clothesRef [Singleton<DataManagaer>.Instance.currentCloth].SetActive (true);
	}

    public void SetNetworkCloth(int PlayerCloth)
    {
        clothesRef[PlayerCloth].SetActive(true);
    }

    public void SetPlayerInfo(int id,string name)
    {
        playerId = id;
        playerTag = name;
        // Player id 0 becomes GameManager's currentPlayer, which CheckIfAnyoneInRange and PlayDust
        // read.
        if (playerId == 0)
		{
			GameManager.Instance.currentPlayer = this;
		}
    }

    public Transform GetThisStairPos(int stair)
    {
        // Returns this player's own slot on the given stair, chosen by playerId.
        return wayPoints[stair].differentStairPosParent[playerId];
    }

	void CheckForSnakeOrLadder(int targetStair)
	{
		
		
		// The snake check comes first, and a ladder is looked for only when that check returns
		// zero or less. Any positive result stays in snlTargetPosition for the throw code and the
		// turn-end test.
		snlTargetPosition = SandLGenration.Instance.CheckForSnakePostion (currentStairPosition);
		if (snlTargetPosition > 0) {
			
			// Remembers the stair the player stood on before the snake or ladder moves them.
			oldTarget = currentStairPosition;
            climbController.IsFallen = false;
            if (snakeAtThisPos != null)
            {
                snakeAtThisPos();
            }

		} else {
			snlTargetPosition = SandLGenration.Instance.CheckForLadderPostion (currentStairPosition);
			if (snlTargetPosition > 0) {
				oldTarget = currentStairPosition;
                climbController.IsClimbing = false;

                if (ladderAtThisPos != null)
                {
                    ladderAtThisPos();
                }

            }
		}

	}

    void SetCameraTarget()
    {
        CameraScenematic.instance.targetBoy = thisTransform;
    }

    IEnumerator MovePlayerTowards(int stairsToClimb)
	{
        if(changeCameraTraget!=null){
            changeCameraTraget(thisTransform,currentStairPosition,currentStairPosition+stairsToClimb);
        }

		UIManager2.instance.gamePlayPanel.SetCurrentStairStatus(currentStairPosition);

		// Puts the sparks at the signboard three stairs ahead, clamped to 1..99. For example, from
		// stair 98 it uses stair 99, not 101.
		AnimationController.instance.SetStairSparkPositions(wayPoints [Mathf.Clamp (currentStairPosition + 3,1,99)].signageBoard.position);
         
        if (changeCamera != null)
        {
            changeCamera(CameraScenematic.CameraMode.walkCycle);
        }


		// A roll that would pass stair 100 moves nothing. For example, at 97 a roll of 5 gives 102
		// and the walk is skipped, but the snake/ladder check and turn end below still run.
		if (currentStairPosition + stairsToClimb <= 100) {

			yield return StartCoroutine (MovePlayer (currentStairPosition + stairsToClimb));

		}


		
		yield return new WaitForSeconds (0.5f);
		CheckForSnakeOrLadder (currentStairPosition);
		// The turn ends here only when there is no snake, no ladder and no active power-up. In
		// every other case myTurnOver is not raised from this method.
		if (snlTargetPosition == 0 && (Singleton<PowerManager>.Instance.currentPower==PowerManager.PowerUps.None)) {
			
			if (myTurnOver != null) {
				myTurnOver ();
			}

		}
	}




}
