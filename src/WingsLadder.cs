/*
 * Flies the current player along the stairs from the current stair to the snake or ladder target,
 * using a wing prop attached to the player. InitializeLadder creates the wing object and a helper
 * transform; ClimbLadder parents the wings to the player, builds one point per stair and starts
 * AnimationStarter. That coroutine scales the wings up, runs CurvedTimeAnimator alongside
 * LadderClimbAnimation2, scales the wings down and raises turn over. Each frame CurvedTimeAnimator
 * writes the shared distance and displacementRate fields, which ClimbHelperAnimator reads to move
 * the helper up the world Y axis and ease the player around it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WingsLadder : BaseLadder, ILadder
{
    private bool isStart;

    private int currentWaypoint;
    Transform ladderAnimationHelper;

    /// <summary>
    /// Step added to a segment's progress each frame, written by CurvedTimeAnimator, so segments
    /// move faster where the climb curve is steep.
    /// </summary>
    float displacementRate;
    /// <summary>
    /// Horizontal radius from the helper on the axis to the first point; maxDistance is the radius
    /// to a point 8 units above it, and distance blends between the two.
    /// </summary>
    float initDistance;
    float maxDistance;
    List<Vector3> wayPoints = new List<Vector3>();
    /// <summary>
    /// Seconds of flight per point; 11 points give 5.5 s.
    /// </summary>
    float eachStepAnimationTime = 0.5f;
    float distance;
    public Transform CurrentStairsPosition
    {
        get
        {
            return GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.currentStairPosition].middlePoint.transform;
        }
    }

    public Transform TargetStairsPosition
    {
        get
        {
            return GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.snlTargetPosition].middlePoint.transform;
        }
    }
    public override void Awake()
    {
        // Assigned before base.Awake runs, so any use of the path there sees the wings setup.
        setupPrefabName = "LaddersSetup/WingsLadderSetup";
        base.Awake();
    }

    public void InitializeLadder()
    {
        // Created at the origin; InitializeLadderFixtures later parents it to the player's wing
        // reference.
        setupObject = Instantiate(setupPrefab, Vector3.zero, Quaternion.identity);

        ladderAnimationHelper = new GameObject("WingsLadderHelper").transform;        
    }

    public void ClimbLadder()
    {
        InitializeLadderFixtures();
    }

    public void Destroy()
    {
        // Both objects are removed here; AnimationStarter also destroys setupObject at the end of
        // a flight, but the helper lasts until this call.
        Destroy(ladderAnimationHelper.gameObject);
        Destroy(setupObject);
    }

    void InitializeLadderFixtures()
    {
        setupObject.transform.SetParent(GameManager.Instance.currentPlayer.wingReference);
        // Zeroing the local pose after parenting snaps the wings exactly onto the wing reference.
        setupObject.transform.localPosition = Vector3.zero;
        setupObject.transform.localRotation = Quaternion.identity;

        CreateWingsPath();

        Debug.Log("SNL Target Pos : " + GameManager.Instance.currentPlayer.snlTargetPosition);
    }

    void CreateWingsPath()
    {
        // The points of an earlier flight are dropped first.
        wayPoints.Clear();

        currentWaypoint = 1;
        int turnCount = GameManager.Instance.turnCounter;
        // One point per stair, ends included, so stairs 5 to 8 give 4 points. The two ends use the
        // stair's slot chosen by turnCounter (the target raised 0.1), and the stairs between use
        // the middle point raised 2.
        for (int i = GameManager.Instance.currentPlayer.currentStairPosition; i <= GameManager.Instance.currentPlayer.snlTargetPosition; i++)
        {
            if(i == GameManager.Instance.currentPlayer.currentStairPosition)
            {
                wayPoints.Add(GameManager.Instance.currentPlayer.wayPoints[i].differentStairPosParent[turnCount].position);
            }
            else if(i == GameManager.Instance.currentPlayer.snlTargetPosition)
            {
                wayPoints.Add(GameManager.Instance.currentPlayer.wayPoints[i].differentStairPosParent[turnCount].position  + Vector3.up * 0.1f);
            }
            else
            {
                wayPoints.Add(GameManager.Instance.currentPlayer.wayPoints[i].middlePoint.position + Vector3.up * 2f);
            }
        }
               
        // Stays off while the transform is moved directly; LadderClimbAnimation2 turns it back on
        // after the last segment.
        GameManager.Instance.currentPlayer.thisCharacterController.enabled = false;
        StartCoroutine(AnimationStarter());
        PlayerControl.RaiseOnChangeCameraMode(CameraScenematic.CameraMode.HelicopterLadder);
    }

    IEnumerator FlapOn()
    {
        // A rate of 2 grows the wings from 5% to full size over about 0.5 s, shaped by
        // ladderClimbCurve.
        float rate = 2;

        float i = 0;
        while (i < 1f)
        {
            i += (rate * Time.deltaTime);
            setupObject.transform.localScale = Vector3.Lerp(Vector3.one * 0.05f, Vector3.one, LadderController.instance.ladderClimbCurve.Evaluate(i));
            yield return 0;
        }
      
    }

    IEnumerator FlapOff()
    {
        float rate = 2;

        float i = 0;
        while (i < 1f)
        {
            i += (rate * Time.deltaTime);
            setupObject.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 0.05f, LadderController.instance.ladderClimbCurve.Evaluate(i));
            yield return 0;
        }

    }
    IEnumerator AnimationStarter()
    {
        yield return StartCoroutine(FlapOn());
        // Not awaited: the timing driver runs alongside the climb, and the flight ends when
        // LadderClimbAnimation2 returns.
        StartCoroutine(CurvedTimeAnimator());
        yield return StartCoroutine(LadderClimbAnimation2());
        yield return StartCoroutine(FlapOff());
        yield return new WaitForSeconds(0.5f);       
        
        PlayerControl.RaiseTurnOver();
        Destroy(setupObject);

    }

    IEnumerator LadderClimbAnimation2()
    {
        // The helper starts on the world Y axis at the first point's height, facing that point.
        ladderAnimationHelper.position = new Vector3(0,wayPoints[0].y,0);
        ladderAnimationHelper.rotation = Quaternion.LookRotation((wayPoints[0] - ladderAnimationHelper.position).normalized);

        initDistance = Vector3.Distance(ladderAnimationHelper.position, wayPoints[0]);
        // If the first point is 3 units from the axis, initDistance is 3 and maxDistance is √(9 +
        // 64) ≈ 8.54.
        maxDistance = Vector3.Distance(ladderAnimationHelper.position, wayPoints[0] + Vector3.up * 8);

        GameManager.Instance.currentPlayer.ChangeAnimatorState(PlayerAnimator.AnimatorState.FlyTake);
        // One segment runs for each point after the first, and FlyLand is set as the last segment
        // begins; with a single point, no segment runs.
        for (int iter = 1; iter < wayPoints.Count; iter++)
        {
            if(iter == wayPoints.Count -1)
            {
                GameManager.Instance.currentPlayer.ChangeAnimatorState(PlayerAnimator.AnimatorState.FlyLand);
            }
            yield return StartCoroutine(ClimbHelperAnimator(iter));
        }

        GameManager.Instance.currentPlayer.thisCharacterController.enabled = true;
        yield return new WaitForSeconds(2f);
    }

    IEnumerator ClimbHelperAnimator(int iter)
    {
        float i = 0f;
        Vector3 initPos = ladderAnimationHelper.position;
        Vector3 targetPoint = wayPoints[iter];
        Vector3 targetPosition = ladderAnimationHelper.position;
        targetPosition.y = targetPoint.y;

        Quaternion initRot = ladderAnimationHelper.rotation;
        // Aims from a spot on the axis raised by distance × 8 toward the point, so the helper
        // tilts further down as distance grows.
        Quaternion targetRot = Quaternion.LookRotation((wayPoints[iter] - new Vector3(0, wayPoints[iter].y + (distance * 8), 0)).normalized);

        float initZDepth = Vector3.Distance(ladderAnimationHelper.position, GameManager.Instance.currentPlayer.thisTransform.position);
        float zDepth = Vector3.Distance (new Vector3(0,wayPoints[iter].y,0), wayPoints[iter]);

        Vector3 prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
        while (i < 1f)
        {
            // Progress grows by displacementRate rather than by time, so segment speed follows the
            // climb curve.
            i += displacementRate;
            targetPosition.y = targetPoint.y + (distance * 8);
            ladderAnimationHelper.position = Vector3.Lerp(initPos, targetPosition, (i));            
            targetRot = Quaternion.LookRotation((wayPoints[iter] - new Vector3(0, wayPoints[iter].y + (distance * 8), 0)).normalized);
            ladderAnimationHelper.rotation = Quaternion.Lerp(initRot, targetRot, (i));

            // Each frame the player eases toward a spot along the helper's forward, at a radius
            // blended from initDistance to maxDistance by distance.
            GameManager.Instance.currentPlayer.thisTransform.position = Vector3.Lerp(GameManager.Instance.currentPlayer.thisTransform.position,ladderAnimationHelper.position + ladderAnimationHelper.forward * (Mathf.Lerp(initDistance,maxDistance,distance)),Time.deltaTime * 10);
            // Facing comes from the player's horizontal movement since the previous frame.
            Vector3 toRot = GameManager.Instance.currentPlayer.thisTransform.position - new Vector3(prevPos.x,GameManager.Instance.currentPlayer.thisTransform.position.y,prevPos.z);
            GameManager.Instance.currentPlayer.thisTransform.rotation = Quaternion.Lerp(GameManager.Instance.currentPlayer.thisTransform.rotation, Quaternion.LookRotation(toRot),Time.deltaTime * 15);
            prevPos = GameManager.Instance.currentPlayer.thisTransform.position;
            yield return 0;          
        }            

    }
    IEnumerator CurvedTimeAnimator()
    {
        float i = 0;
        float totalStairsToClimb = wayPoints.Count;
        float totalAnimationTime = totalStairsToClimb * eachStepAnimationTime;
        // With 4 points the flight takes 4 × 0.5 = 2 s, so rate is 0.5 per second.
        float rate = 1f/totalAnimationTime;

        float prevDisplace = 0;
        float currDisplace = 0;
        Vector3 toAngles = new Vector3(30, 0, 0);
        while (i < 1)
        {
            i += (rate * Time.deltaTime);
            distance = LadderController.instance.ladderDistanceCurve.Evaluate(i);
            // Displacement is measured in points; its change from one frame to the next becomes
            // displacementRate.
            currDisplace = LadderController.instance.ladderClimbCurve.Evaluate(i) * totalStairsToClimb;

            // Tilts the climb controller up to 30° about X, reaching the full angle once distance
            // hits 1/3, since Lerp clamps its factor.
            GameManager.Instance.currentPlayer.climbController.transform.localEulerAngles = Vector3.Lerp(Vector3.zero,toAngles, (distance) *3);

             displacementRate = Mathf.Abs(currDisplace - prevDisplace);
            prevDisplace = currDisplace;         

            yield return 0;
        }
        // The tilt is cleared once the timing curve finishes.
        GameManager.Instance.currentPlayer.climbController.transform.localEulerAngles = Vector3.zero;
    }  
}
