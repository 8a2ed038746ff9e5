/*
 * Moves one player token along a 100-square stair path and handles its snake, ladder and finish
 * sequences. Start fills WayPoints so that index n is square n. StartMoving runs MoveTowards,
 * which sets targetPos from oldTarget plus the dice count and walks the CharacterController
 * forward until OnTriggerEnter, counting one square per trigger, sets the static isTarget. After
 * the walk the landing square is checked. A plain landing calls GameManager.turnGenrator at once,
 * while snake and ladder landings rely on AfterSnakeEat, ChangePositionAffterLadder and
 * AfterLadderScenamatics being called, and these end in AfterSnakeOrLadder. Once
 * GameManager.isFinished is set, Update walks the token to the winning position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterControl : MonoBehaviour {

    public Animator characterAnimator;
    public GameObject camera;
    public Transform Stair;
    public SandLGenration sandlObj;
    /// <summary>
    /// Index n holds the transform of stair square n, and index 0 holds null, so square numbers can
    /// be used as indexes directly.
    /// </summary>
    public List<Transform> WayPoints;
    public Transform tempParent;
    public ClimbAnimationControl playerClimbController;
    public bool isMoveOver;


    internal CharacterController controller;
    /// <summary>
    /// Square the current move ends on: oldTarget plus the dice count, or oldTarget again if that
    /// sum passes 100.
    /// </summary>
    internal int targetPos = 0;
    /// <summary>
    /// Advanced once for every trigger entered in OnTriggerEnter; snake and ladder handling set it
    /// directly.
    /// </summary>
    internal int currentPos = 0;
    internal Transform thisTransform;
    internal bool isMyTurn;
    internal bool isGameGoingOn;
    /// <summary>
    /// These two are set by PlaySnakeOrLadderAnimation from the square the player landed on. A
    /// positive value is used as the destination square; 0 means none.
    /// </summary>
    internal int newSnakeTargetPos = 0;
    internal int newLadderTargetPos = 0;

    //cacheVariables
    Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Square the next move is counted from; it is set to currentPos after each finished move.
    /// </summary>
    int oldTarget = 0;
    int lookPos = 0;

    /// <summary>
    /// Static, so all players share it. MoveTowardsTheTarget walks until it is true; it is set on
    /// reaching the target, on overshooting 100 and on a zero dice count, and it is cleared after
    /// each walk.
    /// </summary>
    public static bool isTarget;
    RaycastHit hit;
    int tempPos;

    public Transform winnigPosEntry;
    public Transform winningPos;
    bool enteredTerrace = false;
    
    public bool isFinished;
    public bool reachedWinPoint;
    Transform cameraOrbitObject;

    /// <summary>
    /// Each Awake overwrites this, so with several players it refers to the one whose Awake ran
    /// last.
    /// </summary>
    public static CharacterControl Instance = null;
    /// <summary>
    /// Set by CheckForSnakeOrLadder when a snake starts on the target square and cleared at the end
    /// of MoveTowardsTheTarget; it changes where the last step aims.
    /// </summary>
    bool isThereSnakeOrLadder = false;
    void Awake()
    {
        Instance = this; 
    }
	// Use this for initialization
	void Start ()
    {
        Stair = GameManager.Instance.stairs.transform;
        tempParent = GameManager.Instance.temporaryParent.transform;
        sandlObj = GameManager.Instance.sAndLObject;
        controller = transform.GetComponent<CharacterController>();
        this.winnigPosEntry = GameManager.Instance.winingPosEntry;
        this.winningPos = GameManager.Instance.winingPos;
        // The null placeholder must come first so that Stair child i ends up at index i+1. Stair
        // needs at least 100 children, or GetChild throws.
        WayPoints.Add(null);
        thisTransform = transform;
        for (int i = 0 ;i < 100;i++)
        {
            WayPoints.Add(Stair.GetChild(i));
        }
        // GameObject.Find returns null when no object has this name, and reading .transform then
        // throws.
        cameraOrbitObject = GameObject.Find("terraceMidPointFollower").transform;


    }

    void OnTriggerEnter(Collider Other)
    {
        // A collider that belongs to the target square stops the walk and turns the player toward
        // the next square.
        if (Other.transform.parent.Equals(WayPoints[targetPos].transform))
        {
            if (!isThereSnakeOrLadder)
            {
                ImmediateLookAt();
            }
            else
            {
                // With a snake on the target, the player faces the next square's first child
                // rather than its own slot there. Example: targetPos 16 makes it face
                // WayPoints[17].GetChild(0).
                int pos = targetPos + 1;
                Debug.Log("snake available");
                ImmediateLookAt(WayPoints[pos].GetChild(0).transform.position);
            }
            isTarget = true;
        }
        // This runs for every trigger, the target included. Example: from square 4 with a roll of
        // 3, the triggers of squares 5, 6 and 7 bring currentPos to 7.
        currentPos++;
        GameManager.Instance.setTagLabel(currentPos);
        lookPos++;
    }

	// Update is called once per frame
	void Update () {
        if (!reachedWinPoint)
        {
            if (GameManager.Instance.isFinished)
            {
                if (!enteredTerrace)
                {
                    // CameraMode.None also makes SetCameraForPlayerMovement leave the camera alone
                    // from now on.
                    camera.GetComponent<CameraScenematic>().cameraMode = CameraScenematic.CameraMode.None;
                    thisTransform.LookAt(winnigPosEntry);
                    // The first phase walks 0.15 units per frame toward the terrace entry until
                    // the player is within 1 unit of it.
                    controller.Move(thisTransform.forward * 0.15f);
                    if (Vector3.Distance(thisTransform.position, winnigPosEntry.position) < 1f)
                    {
                        enteredTerrace = true;
                    }
                }

               if(enteredTerrace && isMyTurn)
               {
                   // The target is flattened to the player's own height, so LookAt stays level and
                   // the 0.5 check ignores height.
                   thisTransform.LookAt(new Vector3(winningPos.position.x, transform.position.y, winningPos.position.z));
                   controller.Move(thisTransform.forward * 0.08f);
                   if (Vector3.Distance(thisTransform.position, new Vector3(winningPos.position.x, transform.position.y, winningPos.position.z)) < 0.5f )
                   {
                       if (!reachedWinPoint)
                       {
                           characterAnimator.SetTrigger("stop");
                           characterAnimator.SetBool("IsWalking", false);
                           characterAnimator.SetTrigger("IsWin");
                           // Setting reachedWinPoint makes the outer check skip all of Update from
                           // the next frame, so the win triggers fire only once.
                           reachedWinPoint = true;
                           transform.GetComponent<CharacterController>().enabled = false;
                           StartCoroutine("jumpingJapangg");
                       }
                   }
               }
                

                // Eases the scale toward 3 by 0.25·deltaTime of the remaining gap each frame. At
                // 60 fps that is about 0.4% of the gap per frame, so the speed depends on the
                // frame rate.
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(3, 3, 3), Time.deltaTime * 0.25f);
            }
        }
	}

    /// <summary>
    /// Each frame it aims at the next square, keeps only the yaw, and moves 0.12 forward with a
    /// downward pull of 20·deltaTime, so the controller keeps to the ground.
    /// </summary>
    IEnumerator MoveTowardsTheTarget()
    {
        bool stopped = false;
        while (!CharacterControl.isTarget)
        {
            lookPos = currentPos+1;
            // On the last step toward a snake square it aims at the square's first child. Example:
            // target 16 and current 15 aim at WayPoints[16].GetChild(0).
            if (isThereSnakeOrLadder && (targetPos - currentPos) == 1)
            {
                    thisTransform.LookAt(WayPoints[lookPos].transform.GetChild(0).transform);
            }
            else
            {
                // turnCounter picks this player's own slot among the square's children.
                thisTransform.LookAt(WayPoints[lookPos].transform.GetChild(0).GetChild(GameManager.Instance.turnCounter).transform);
            }
            
            thisTransform.eulerAngles = new Vector3(0, thisTransform.eulerAngles.y, 0);
            moveDirection = transform.forward * 0.12f;
            moveDirection.y -= 20 * Time.deltaTime;
            // The stop trigger fires once, one square before the target. It does not fire for
            // target 100, so the player keeps walking into the final square. Example: with target
            // 9 it fires when currentPos is 8.
            if (currentPos == targetPos-1 && !stopped && targetPos != 100)
            {
                characterAnimator.SetTrigger("stop");
                stopped = true;
            }
            controller.Move(moveDirection);
            yield return 0;
        }
        yield return new WaitForSeconds(0.5f);
        // At square 100 IsWalking stays true, because the finish walk in Update follows.
        if (currentPos != 100)
        {
            
        
        characterAnimator.SetBool("IsWalking", false);
        }

        // Both flags are reset so the next move, which may be another player's, starts clean.
        isThereSnakeOrLadder = false;
        CharacterControl.isTarget = false;
       
        yield return 0;

    }
    /// <summary>
    /// Adds up deltaTime, so this waits about 2 seconds of scaled game time.
    /// </summary>
    IEnumerator WaitForTimeRate()
    {
       

        float timeRate = 0;
        while (timeRate < 2f)
        {
            timeRate += Time.deltaTime;
            yield return 0;
        }
        yield return 0;
    }
    /// <summary>
    /// The order matters here: SetTargetPosition must run first, because CheckForGameFinished and
    /// CheckForSnakeOrLadder both read targetPos.
    /// </summary>
    IEnumerator MoveTowards()
    {
        yield return new WaitForSeconds(1f);
        
        if (!isFinished)
        {
            SetTargetPosition();
            CheckForGameFinished();
            CheckForSnakeOrLadder();


            // With a zero dice count the walk loop ends at once.
            if (DiceSwipeControl.Instance.diceCount == 0)
            {
                isTarget = true;
            }

            SetCameraForPlayerMovement();
            yield return StartCoroutine(MoveTowardsTheTarget());
            yield return StartCoroutine(WaitForTimeRate());


            // This sets newSnakeTargetPos and newLadderTargetPos, which the next call reads to
            // decide whether the turn ends now.
            PlaySnakeOrLadderAnimation();

            SetNewTargetForSnakeAndLadderPosition();

            // On square 100 isMyTurn stays true, which Update needs for the walk to the winning
            // position.
            if (!(currentPos == 100))
            {
                isMyTurn = false;
                Debug.Log(isMyTurn + " my turn");
                isMoveOver = true;
            }
            
        }
        


    }
    void SetNewTargetForSnakeAndLadderPosition()
    {
        // Both values are 0 only on a plain landing. oldTarget then moves to currentPos, so the
        // next roll counts from here.
        if (newLadderTargetPos == 0 && newSnakeTargetPos == 0)
        {
            GameManager.Instance.isWalking = false;
            ImmediateLookAt();
            AfterTargetCameraMovment();
            oldTarget = currentPos;

            GameManager.Instance.turnGenrator();
            this.StartGameRequest();
        }
    }
    void PlaySnakeOrLadderAnimation()
    {
        // The snake result is read first, but both tables are checked, and each one plays its own
        // animation when its result is positive.
        newSnakeTargetPos = sandlObj.CheckForSnakePostion(currentPos);

        if (newSnakeTargetPos > 0)
        {
            AnimationController.instance.SnakeAtPosition();
        }
        newLadderTargetPos = sandlObj.CheckForLadderPostion(currentPos);

        if (newLadderTargetPos > 0)
        {
            AnimationController.instance.LadderAtPosition();
        }
    }
    void SetCameraForPlayerMovement()
    {
        // Example for mechanism 1 or 2: current 10 and target 14 give from 4 and to 14+2+1=17. Any
        // other mechanism gives from 20 and to 10. All values are clamped to 1–99.
        if (CameraScenematic.instance.cameraMode != CameraScenematic.CameraMode.None)
        {
            CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.walkCycle;
            if ((CameraScenematic.instance.walkCycleMechanism == 2) ||
                (CameraScenematic.instance.walkCycleMechanism == 1))
            {
                CameraScenematic.instance.SetFromAndToPosOfWalkCycleVector(Mathf.Clamp((currentPos - 6), 1, 99), Mathf.Clamp(targetPos + ((targetPos - currentPos) / 2) + 1, 1, 99));
            }
            else
            {
                CameraScenematic.instance.SetFromAndToPosOfWalkCycleVector(Mathf.Clamp((targetPos + 6), 1, 99), Mathf.Clamp(currentPos, 1, 99));
            }
        }
    }
    void CheckForSnakeOrLadder()
    {

        // Only the snake table is read here, and the flag is only ever set here, never cleared.
        tempPos = SandLGenration.Instance.CheckForSnakePostion(targetPos);

        if (tempPos > 0)
        {
            isThereSnakeOrLadder = true;
            Debug.Log(tempPos + " s or l " + isThereSnakeOrLadder);
        }
    }  
    void SetTargetPosition()
    {

        isGameGoingOn = true;
        // Example: oldTarget 97 and a roll of 5 give 102. The target reverts to 97, isTarget ends
        // the walk at once, and IsWalking stays off because of the ≤100 check.
        targetPos = (oldTarget + DiceSwipeControl.Instance.diceCount);

        if (DiceSwipeControl.Instance.diceCount != 0 && targetPos <= 100)
        {
            characterAnimator.SetBool("IsWalking", true);
        }

        lookPos = currentPos + 1;
        if (targetPos > 100)
        {
            targetPos = oldTarget;
            CharacterControl.isTarget = true;
        }
    }
    void CheckForGameFinished()
    {
        // A move aimed at square 100 disables the control, controller and motor of every other
        // player.
        if (targetPos == 100)
        {
            for (int i = 0; i < GameManager.Instance.Players.Count; i++)
            {
                if (GameManager.Instance.Players[i].transform != transform)
                {
                    GameManager.Instance.Players[i].GetComponent<CharacterControl>().enabled = false;
                    GameManager.Instance.Players[i].GetComponent<CharacterController>().enabled = false;
                    GameManager.Instance.Players[i].GetComponent<CharacterMotor>().enabled = false;
                }
            }
        }
        // This runs before the walk, so it holds only when the player already stands on square 100
        // as the move starts.
        if (targetPos == 100 && currentPos == 100)
        {
            isFinished = true;
            GameManager.Instance.isFinished = isFinished;
            Debug.Log(isFinished + " " + GameManager.Instance.isFinished);
        }
    }

    /// <summary>
    /// Ends a turn the same way as SetNewTargetForSnakeAndLadderPosition, but after a snake or
    /// ladder; it does nothing once the player is finished.
    /// </summary>
    void AfterSnakeOrLadder()
    {
        if (!isFinished)
        {
            GameManager.Instance.isWalking = false;
            ImmediateLookAt();
            AfterTargetCameraMovment();
            oldTarget = currentPos;
            GameManager.Instance.turnGenrator();
            this.StartGameRequest();
            Vector3 value = GameManager.Instance.Players[GameManager.Instance.turnCounter].transform.position;
           
        }
    }

    /// <summary>
    /// Returns true only after a landing (currentPos equals targetPos) on a square with a positive
    /// snake or ladder result.
    /// </summary>
    public bool IsThereSnakeOrLadder()
    {
        if (currentPos != targetPos)
        {
            return false;
        }

        if (sandlObj.CheckForSnakePostion(currentPos) > 0)
        {
            return true;
        }
        else if (sandlObj.CheckForLadderPostion(currentPos) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    IEnumerator FallDownAfterSnakeEat(float time)
    {   
        float rate = 1.0f / time;
        float i = 0.0f;

        // Example: destination 6 sets currentPos and oldTarget to 5, so the player faces square 6.
        currentPos = newSnakeTargetPos - 1;
        oldTarget = currentPos;
        lookPos = currentPos + 1;
        CharacterControl.isTarget = false;
        // Places the player 12 units above its slot on the destination square, turned 180° from
        // the slot's facing, so it can fall down.
        thisTransform.position = WayPoints[newSnakeTargetPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).position;
        thisTransform.position = thisTransform.position + thisTransform.up * 12;
        thisTransform.rotation = WayPoints[newSnakeTargetPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).rotation * Quaternion.Euler(0, 180, 0);

        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.LadderScene;
        // The camera pivot moves to the square's height and aims 5 units above it. The camera then
        // backs off 10 units past the player's distance and looks at the player.
        CameraScenematic.instance.walkCycleVector.position = new Vector3(CameraScenematic.instance.walkCycleVector.position.x, WayPoints[newSnakeTargetPos].GetChild(0).position.y, CameraScenematic.instance.walkCycleVector.position.z);
        CameraScenematic.instance.walkCycleVector.LookAt(WayPoints[newSnakeTargetPos].GetChild(0).position + (WayPoints[newSnakeTargetPos].GetChild(0).up * 5));
        CameraScenematic.instance.camPosVector.localPosition = new Vector3(0, 0, Vector3.Distance(CameraScenematic.instance.walkCycleVector.position, thisTransform.position) + 10);
        CameraScenematic.instance.thisTransform.position = CameraScenematic.instance.camPosVector.position;
        CameraScenematic.instance.thisTransform.LookAt(thisTransform.position);
        LookTowardsTheTarget();
        AnimationController.instance.FadeOut(1.0f);
        characterAnimator.SetTrigger("IsFallDown");

        // rate is 1/time, so this loop takes about time seconds; AfterSnakeEat passes 3.
        while (i < 1)
        {

            i += Time.deltaTime * rate;
            if (i > 0.4f && i < 0.41f)
            {
                yield return 0;
            }
            yield return 0;
        }
        // After the timed part it keeps turning toward the next square until the climb controller
        // reports IsFallen.
        while (!playerClimbController.IsFallen)
        {
            LookTowardsTheTarget();
            yield return 0;
        }
        AnimationController.instance.boyFallParticles.SetActive(false);
        AfterSnakeOrLadder();
    }
    IEnumerator PlayerDown()
    {
        GetComponent<CharacterMotor>().enabled = true;
        // Gravity drops to 4 for the dismount and goes back to 10 once the ladder animation is no
        // longer open.
        GetComponent<CharacterMotor>().movement.gravity = 4;
        characterAnimator.SetTrigger("DisMount");
        while (playerClimbController.IsClimbing)
        {
            yield return 0;
        }
        AnimationController.instance.LadderUp();
        while (LadderAnimationControl.Instance.isOpen)
        {
            yield return 0;
        }
        characterAnimator.SetTrigger("Idle");
        GetComponent<CharacterMotor>().movement.gravity = 10;
        yield return new WaitForSeconds(1.5f);
        GameManager.Instance.isWalking = false;

        AnimationController.instance.ladder.SetActive(false);
        // The ladder hides 1.5 seconds after isWalking is cleared, the particles 3 seconds later,
        // and only then does the turn end.
        yield return new WaitForSeconds(3f);
        AnimationController.instance.ladderParticles.SetActive(false);
        AfterSnakeOrLadder();
    }

    public void StartMoving()
    {
        // Starts a move. The turn then finishes inside MoveTowards, or later through
        // AfterSnakeOrLadder.
        StartCoroutine(MoveTowards());
    } 
    public void AfterTargetCameraMovment()
    {
         
        if (!GameManager.Instance.isFinished)
        {
            int nextTurnCounter = GameManager.Instance.turnCounter + 1;
            if (nextTurnCounter > GameManager.Instance.Players.Count - 1)
            {
                nextTurnCounter = 0;
            }
        }
        

    }
    public void AfterSnakeEat()
    {
        StartCoroutine(FallDownAfterSnakeEat(3.0f));
    }
    
    public void ChangePositionAffterLadder()
    {
        int oldCurrentPos = currentPos;
        // tempParent stores the pose of the current square's slot, so it can be restored once the
        // slot has moved.
        tempParent.position = (WayPoints[oldCurrentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).position);
        tempParent.rotation = (WayPoints[oldCurrentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).rotation);

        AnimationController.instance.ladder.transform.parent = (WayPoints[currentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter));
        // The player and ladder are parented to the slot, so moving the slot to the ladder
        // destination carries them along. Unparenting them leaves them there.
        thisTransform.parent = (WayPoints[currentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter));
        WayPoints[currentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).position = (WayPoints[newLadderTargetPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).position);
        WayPoints[currentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).rotation = (WayPoints[newLadderTargetPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).rotation);

        AnimationController.instance.ladder.transform.parent = null;
        thisTransform.parent = null;

        // Lifts the player 2 units and puts the slot back. Example: ladder destination 38 leaves
        // currentPos and oldTarget at 37.
        thisTransform.position = (thisTransform.position) + (Vector3.up * 2.0f);
        WayPoints[oldCurrentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).position = (tempParent.position);
        WayPoints[oldCurrentPos].GetChild(0).GetChild(GameManager.Instance.turnCounter).rotation = (tempParent.rotation);
        currentPos = (newLadderTargetPos - 1);
        oldTarget = currentPos;
    }
    
    public void AfterLadderScenamatics()
    {
        StartCoroutine(PlayerDown());
    }
    public Transform GetWayPointAt()
    {
        return WayPoints[targetPos];
    }

    public int GetCurrentStairPosition()
    {
        return currentPos;
    }
    
    public Animator GetTargetDoorAnimator()
        {
            // The door animator is the first child of the target square's second child.
            return WayPoints[targetPos].GetChild(1).GetChild(0).GetComponent<Animator>();
        }
    public void LookTowardsTheTarget()
    {
        // Turns 5·deltaTime of the way toward the next square each call and keeps only the yaw, so
        // repeated calls turn it smoothly.
        int nextPos = currentPos + 1;
        Vector3 lookPos = WayPoints[nextPos].transform.GetChild(0).GetChild(GameManager.Instance.turnCounter).position;
        Vector3 dir = lookPos - thisTransform.position;
        Quaternion lookDir = Quaternion.LookRotation(dir);
        thisTransform.rotation = Quaternion.Slerp(transform.rotation, lookDir, Time.deltaTime * 5.0f);
        thisTransform.eulerAngles = new Vector3(0, thisTransform.eulerAngles.y, 0);

    }
    public void ImmediateLookAt()
    {

        // Snaps at once to face the next square. Once the game is finished it does nothing, so the
        // turning in Update is left alone.
        if (!GameManager.Instance.isFinished)
        {
            int nextPos = currentPos + 1;
            Vector3 lookPos = WayPoints[nextPos].transform.GetChild(0).GetChild(GameManager.Instance.turnCounter).position;
            Vector3 dir = lookPos - thisTransform.position;
            Quaternion lookDir = Quaternion.LookRotation(dir);
            thisTransform.rotation = lookDir;
            thisTransform.eulerAngles = new Vector3(0, thisTransform.eulerAngles.y, 0);
        }
       
    }
    public void ImmediateLookAt(Vector3 newPos)
    {

        // Same as the method above, but it faces a given point.
        if (!GameManager.Instance.isFinished)
        {
            int nextPos = currentPos + 1;
            Vector3 lookPos = newPos;
            Vector3 dir = lookPos - thisTransform.position;
            Quaternion lookDir = Quaternion.LookRotation(dir);
            thisTransform.rotation = lookDir;
            thisTransform.eulerAngles = new Vector3(0, thisTransform.eulerAngles.y, 0);
        }

    }
    public void OnWinningPos()
    {
        // Setting this starts the walk to the winning position in Update.
        GameManager.Instance.isFinished = true;
    }
    public void StartGameRequest()
    {
        // Only does anything in multiplayer, where it compares the local username with the name of
        // the player whose turn is next.
        if (UIManager.Instance.isMultiplayerSelected)
        {
            Debug.Log("Next Tuurn Name" + Network.Instance.nextTurnUserName);
            if (Network.Instance.username == Network.Instance.nextTurnUserName)
            {
                
            }
        }
    }

}
