/*
 * Plays the snake and ladder cinematics for the current player by chaining coroutines, and passes
 * character state changes on through two static events. A snakeAtThisPos event from PlayerControl
 * starts CameraDoorAnimation, which leads to OpenDoorWithSnake, SnakeAnimation and
 * FallDownAfterSnakeEat; that last step fires throwPlayer, waits for the fall and ends the turn
 * through GameManager. LadderAnimation and WaitForLadder drop the ladder and steer the camera,
 * then hand off to PlayerDown, which pulls the ladder back and also ends the turn. Each step waits
 * on flags owned by other singletons (door open, snake eaten, climbing, fallen), so the chain only
 * moves on when those owners set them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// Listeners get the player's id with the new state; the static raiser and
    /// ChangePlayerAnimatorState both fire it.
    /// </summary>
    public delegate void ChangeCharacterAnimatorState(int playerId, PlayerAnimator.AnimatorState state);
    public static event ChangeCharacterAnimatorState changeCharacterState;

    /// <summary>
    /// Listeners get a player id and a time value; FallDownAfterSnakeEat raises it with a value
    /// that grows with the player id.
    /// </summary>
    public delegate void ThrowPlayerOuttaDoor(int playerId, float time);
    public static event ThrowPlayerOuttaDoor throwPlayer;

    /// <summary>
    /// Assigned in Awake, so if several controllers exist, the last one to wake is the one
    /// published.
    /// </summary>
    public static AnimationController instance;

    public GameObject snake;
    public Animator snakeAnimator;
    public GameObject ladder;
    public Animator ladderAnimator;
    public GameObject broomStick;
    public GameObject doorCntParticles;
    public GameObject boyFallParticles;
    public GameObject ladderParticles;
    public Transform stairSparks;

    public AnimationCurve broomCinematicDistanceCurve;
    public AnimationCurve broomMovementCurve;

    /// <summary>
    /// Captured in Start so that SnakeAnimation can put the snake back after each use.
    /// </summary>
    Vector3 snakeInitalPos;
    /// <summary>
    /// The null check stops a raise with no subscribers from throwing a NullReferenceException.
    /// </summary>
    public static void RaiseOnChangeCharcterState(int playerId, PlayerAnimator.AnimatorState state)
    {
        if(changeCharacterState != null)
        {
            changeCharacterState(playerId, state);
        }
    }

    public static void RaiseOnThrowPlayerOuttaDoor(int playerId, float time)
    {
        if(throwPlayer != null)
        {
            throwPlayer(playerId, time);
        }
    }
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        snakeInitalPos = snake.transform.position;
    }

    private void OnEnable()
    {
        // Subscribing while enabled and unsubscribing in OnDisable means a disabled controller
        // ignores landings and the static events hold no reference to it.
        PlayerControl.ladderAtThisPos += LadderAtPosition;
        PlayerControl.snakeAtThisPos += SnakeAtPosition;
    }

    private void OnDisable()
    {
        PlayerControl.ladderAtThisPos -= LadderAtPosition;
        PlayerControl.snakeAtThisPos -= SnakeAtPosition;
    }

    /// <summary>
    /// Like RaiseOnChangeCharcterState, but the target is always the player whose turn it is.
    /// </summary>
    public void ChangePlayerAnimatorState(PlayerAnimator.AnimatorState state)
    {
        if(changeCharacterState != null)
        {
            changeCharacterState(GameManager.Instance.currentPlayer.playerId, state);
        }
    }

    public void SnakeAtPosition()
    {
        // Cleared before the cinematic so SnakeAnimation waits for a new eaten signal rather than
        // reacting to an old one.
        SankeAnimationControl.Instance.isEaten = false;
        // Starts the snake chain by name; the length of the cinematic comes from
        // CameraDoorAnimation's own one-second timer.
        StartCoroutine("CameraDoorAnimation", 2);
    }

    public void LadderAtPosition()
    {
    }

    public void OpenThisDoor(Animator doorAnimator)
    {
        // The animator is enabled before IsOpen is set, so the bool also takes effect on a door
        // animator that was left disabled.
        doorAnimator.enabled = true;
        doorAnimator.SetBool("IsOpen", true);
        // A single particle object is moved to the door's first child, so only one door shows the
        // particles at a time.
        doorCntParticles.transform.position = doorAnimator.transform.GetChild(0).position;
        doorCntParticles.SetActive(true);
    }

    public void CloseThisDoor(Animator doorAnimator)
    {
        doorAnimator.SetBool("IsOpen", false);
        doorCntParticles.SetActive(false);
    }

    public void LadderDown()
    {
        // The trigger names run opposite to the method names: lowering the ladder fires isOpen,
        // and LadderUp fires isClose.
        ladderAnimator.SetTrigger("isOpen");
    }

    public void LadderUp()
    {
        ladderAnimator.SetTrigger("isClose");
    }

    public void FadeOut(float time)
    {
        UIManager.Instance.alphaView.FadeOut(null, null, null, null, time);
    }

    public void FadeIn(float time)
    {
        UIManager.Instance.alphaView.FadeIn(null, null, null, null, time);
    }

    public void SetLadderPosition()
    {
        ladder.transform.position = GameManager.Instance.currentPlayer.thisTransform.position;
    }

    /// <summary>
    /// Places the cinematic rig at the signage board of the player's stair. The stair index is
    /// clamped to 1..99, so a player on stair 0 uses the board of stair 1.
    /// </summary>
    public void SetCinematicVectorPosition()
    {
        Debug.Log(CinematicAnimator.Instance.gameObject.name);
        Debug.Log(CinematicAnimator.Instance.transform.parent.position);
        Debug.Log(GameManager.Instance.currentPlayer.wayPoints[Mathf.Clamp(GameManager.Instance.currentPlayer.currentStairPosition, 1, 99)].signageBoard.position);
        Debug.Log(GameManager.Instance.currentPlayer.currentStairPosition);

        CinematicAnimator.Instance.transform.parent.position = GameManager.Instance.currentPlayer.wayPoints[Mathf.Clamp(GameManager.Instance.currentPlayer.currentStairPosition,1,99)].signageBoard.position;
        CinematicAnimator.Instance.transform.parent.rotation = Quaternion.LookRotation((CameraScenematic.instance.walkCycleVector.position -  CinematicAnimator.Instance.transform.parent.position).normalized);
        // Zeroing pitch and roll keeps the rig level even when the walk-cycle vector sits higher
        // or lower than the board.
        CinematicAnimator.Instance.transform.parent.eulerAngles = new Vector3 ( 0, CinematicAnimator.Instance.transform.parent.eulerAngles.y, 0);
        // Pulls the rig 2 units back along its level forward and a third of a unit along the
        // animator's own up; with forward (0,0,1) and up (0,1,0) the offset is (0, 0.33, -2).
        CinematicAnimator.Instance.transform.parent.position = CinematicAnimator.Instance.transform.parent.position + CinematicAnimator.Instance.transform.parent.forward * -2.0f + CinematicAnimator.Instance.transform.up/3f;
    }

    public void SetLadderCamState()
    {
        // The camera travels tower waypoints from the player's current stair toward the snake or
        // ladder target.
        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.TowerScenematics;
        CameraScenematic.instance.targetWayPointCam = GameManager.Instance.currentPlayer.snlTargetPosition;
        CameraScenematic.instance.wayPointCam = GameManager.Instance.currentPlayer.currentStairPosition;
    }

    public void AfterSnakeOrLadder ()
    {
        GameManager.Instance.TurnOver();
    }

    public void AfterLadderAnimation()
    {
        // The player is placed at the target first, and the ladder is then moved onto the player,
        // so the ladder retracts at the landing spot.
        GameManager.Instance.currentPlayer.SetPositionAtTarget(0.5f);
        ladder.transform.position = GameManager.Instance.currentPlayer.thisTransform.position;
        StartCoroutine(PlayerDown());
    }

    public void SetStairSparkPositions(Vector3 pos)
    {
        stairSparks.position = pos;
        // Looks at the point on the world Y axis at the sparks' own height; sparks at (3,2,4) face
        // (0,2,0).
        stairSparks.LookAt(Vector3.zero + Vector3.up * stairSparks.position.y);
    }

    public void PlayLadderInSounds()
    {
        SoundManager.soundInstance.LadderMoveEffects(ladder.transform);
        SoundManager.soundInstance.LadderSparkLoop(ladder.transform);
        SoundManager.soundInstance.TeleportLoop(ladder.transform);
    }

    /// <summary>
    /// Set by SetupBroomStick and cleared by AfterMoveToStair; InitVars reads it, so InitVars only
    /// works between those two calls.
    /// </summary>
    internal BroomEffector broomStickCloneReference;
    void SetupBroomStick()
    {
        Vector3 pos = GameManager.Instance.currentPlayer.thisTransform.position + Vector3.up * 1;

        broomStickCloneReference = Instantiate(broomStick, pos, Quaternion.identity).GetComponent<BroomEffector>();

        // The camera follows the first child of the broom clone.
        CameraScenematic.instance.broomStickCameraTarget = broomStickCloneReference.thisTransform.GetChild(0);
    }

   void AfterMoveToStair()
    {
        Destroy(broomStickCloneReference.gameObject);
        broomStickCloneReference = null;
        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.walkCycle;
        // The player is placed at PowerManager's target stair before the turn is handed over.
        GameManager.Instance.currentPlayer.SetPosition(PowerManager.Instance.targetBroomStair, 1);
        GameManager.Instance.TurnOver();
    }

    void InitVars(Transform walkCycleVector,int from, Transform targetBoy)
    {
        // When from is 0 the target is the boy himself; otherwise it is a point 2 units up in the
        // local space of stair from's middle point. The vector then moves to that height and yaws
        // toward it.
        Vector3 targetPoint = from == 0 ? targetBoy.position : GameManager.Instance.currentPlayer.wayPoints[from].middlePoint.TransformPoint(0, 2, 0);

        walkCycleVector.position = new Vector3(walkCycleVector.position.x, targetPoint.y, walkCycleVector.position.z);
        walkCycleVector.rotation = Quaternion.LookRotation((targetPoint - walkCycleVector.position).normalized);
        walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);
        broomStickCloneReference.thisTransform.rotation = Quaternion.LookRotation((targetBoy.position - broomStickCloneReference.thisTransform.position).normalized);
    }

    IEnumerator CameraDoorAnimation(float time)
    {
        float timeRate = 0;
        bool isSnakeEat = false;
        SetCinematicVectorPosition();
        CinematicAnimator.Instance.StartSnakeCinematics();

        SoundManager.soundInstance.PlayEchoes();
        // timeRate only advances while the player is off stair 0. At about 0.7 s the snake is
        // shown once and the camera switches to SnakeScene; at 1 s the door sequence starts.
        while (timeRate < 1)
        {
            if(GameManager.Instance.currentPlayer.currentStairPosition != 0)
            {
                timeRate += Time.deltaTime;
                if (timeRate > 0.7f && !isSnakeEat)
                {
                    snake.SetActive(true);
                    isSnakeEat = true;
                    CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.SnakeScene;
                }
            }
            
            yield return 0;
        }

        StartCoroutine(OpenDoorWithSnake());
    }

    IEnumerator OpenDoorWithSnake()
    {
        // The door and its controller both come from the player's current stair; the loop waits
        // for the door controller to report that it is open.
        OpenThisDoor(GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.currentStairPosition].doorAnimator);
        DorrAnimationController doorControl = GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.currentStairPosition].thisDoorAnimation;

        while (!doorControl.isDoorOpen)
        {
            yield return 0;
        }

        // SnakeAnimation is started by name and runs alongside the rest of this coroutine.
        StartCoroutine("SnakeAnimation");

        // Waits about 140 frames' worth of the current frame time (140 × 0.0167 ≈ 2.3 s at 60
        // fps), then plays the ending sound without waiting for SnakeAnimation.
        yield return new WaitForSeconds(Time.deltaTime * 140 );

        SoundManager.soundInstance.PlayBeginOfEnd();

        yield return 0;
    }

    IEnumerator SnakeAnimation()
    {      
        while (!SankeAnimationControl.Instance.isEaten)
        {
            yield return 0;
        }

        CloseThisDoor(GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.currentStairPosition].doorAnimator);
        snakeAnimator.SetBool("IsEating", false);
        DorrAnimationController doorControl = GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.currentStairPosition].thisDoorAnimation;
        // Reset here because OpenDoorWithSnake waits on this flag; if it stayed true, the next
        // snake would not wait for its door.
        doorControl.isDoorOpen = false;
        StartCoroutine(FallDownAfterSnakeEat(3f));
        snake.SetActive(false);
        snake.transform.position = snakeInitalPos;
    }

    IEnumerator FallDownAfterSnakeEat(float time)
    {
        float rate = 1 / time;
        float i = 0;
        // Blocks until the camera has travelled from the current stair to the snake's target
        // stair; only then does the target door open.
        yield return StartCoroutine(CameraScenematic.instance.MoveFromToStairs(GameManager.Instance.currentPlayer.currentStairPosition, GameManager.Instance.currentPlayer.snlTargetPosition, true, 5f));
        
        OpenThisDoor(GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.snlTargetPosition].doorAnimator);

        yield return new WaitForSeconds(Time.deltaTime * 30);
        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.walkCycle;
        if(throwPlayer != null)
        {
            // The time value is deltaTime × 20 × playerId + 1; at 0.02 s per frame, player 2 gets
            // 0.02 × 20 × 2 + 1 = 1.8.
            throwPlayer(GameManager.Instance.currentPlayer.playerId, Time.deltaTime * 20 * GameManager.Instance.currentPlayer.playerId + 1);
        }

        // Waits for the climb controller to report the fall as finished before the target door is
        // closed.
        while (!GameManager.Instance.currentPlayer.climbController.IsFallen)
        {
            yield return 0;
        }

        CloseThisDoor(GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.snlTargetPosition].doorAnimator);

        yield return new WaitForSeconds(Time.deltaTime * 30);
        instance.boyFallParticles.SetActive(false);

        if (changeCharacterState != null)
        {
            // The player is put back to idle before the turn ends.
            changeCharacterState(GameManager.Instance.currentPlayer.playerId, PlayerAnimator.AnimatorState.idle);
        }
        AfterSnakeOrLadder();
    }

    IEnumerator LadderAnimation(float time)
    {
        bool isLadderCall = false;
        Vector3 newPos = ladder.transform.position;
        newPos.y = ladder.transform.position.y - 4;
        // The ladder is placed at the player and shown before it is dropped, and the camera
        // switches to LadderScene.
        SetLadderPosition();
        ladder.SetActive(true);

        SoundManager.soundInstance.LadderStartEndSpark(ladder.transform);

        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.LadderScene;
        ladderParticles.SetActive(true);
        LadderDown();

        SoundManager.soundInstance.PlayFuturisticBoom(ladder.transform);
        // Waits for LadderAnimationControl to report the ladder as open, then moves the camera
        // into tower mode and starts the climb wait.
        while (!LadderAnimationControl.Instance.isOpen)
        {
            yield return 0;
        }

        SetLadderCamState();
        PlayLadderInSounds();

        yield return StartCoroutine(WaitForLadder(isLadderCall));     

        yield return new WaitForSeconds(Time.deltaTime * 20);

        // After the climb, the camera targets the Players entry at turnCounter.
        CameraScenematic.instance.targetBoy = GameManager.Instance.Players[GameManager.Instance.turnCounter].transform;
    }

    IEnumerator WaitForLadder(bool isLadderCall)
    {
        // Loops until the camera reaches the target stair and the player is climbing. Within 3
        // stairs of the target it waits once: about 160 frames for a jump under 35 stairs (10 to
        // 40 is 30), and about 100 frames otherwise. It then calls AfterLadderAnimation.
        while (CameraScenematic.instance.wayPointCam != GameManager.Instance.currentPlayer.snlTargetPosition || !GameManager.Instance.currentPlayer.climbController.IsClimbing)
        {
            if(CameraScenematic.instance.wayPointCam >= GameManager.Instance.currentPlayer.snlTargetPosition - 3 && !isLadderCall)
            {
                if (GameManager.Instance.currentPlayer.snlTargetPosition - GameManager.Instance.currentPlayer.currentStairPosition < 35)
                {
                    yield return new WaitForSeconds(Time.deltaTime * 160);
                }
                else
                {
                    yield return new WaitForSeconds(Time.deltaTime * 100);
                }
               
                isLadderCall = true;
                SoundManager.soundInstance.LadderMoveEffects(ladder.transform);
                AfterLadderAnimation();
            }

            yield return 0;
        }

        yield return 0;
    }
    IEnumerator PlayerDown()
    {
        // Waits for the climb to end, stops the loop sounds and retracts the ladder. After the
        // ladder reports closed, it hides the particles, waits 1.5 s, hides the ladder, then waits
        // 3 s before ending the turn.
        while (GameManager.Instance.currentPlayer.climbController.IsClimbing)
        {
            yield return 0;
        }

        SoundManager.soundInstance.LadderStartEndSpark(ladder.transform);
        SoundManager.soundInstance.StopTelepotyLoop();
        SoundManager.soundInstance.StopLadderSpark();
        LadderUp();

        while (LadderAnimationControl.Instance.isOpen)
        {
            yield return 0;
        }
        ladderParticles.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        ladder.SetActive(false);
        yield return new WaitForSeconds(3f);
        AfterSnakeOrLadder();
    }
}
