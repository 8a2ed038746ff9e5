/*
 * Drives the scene camera. Each LateUpdate it picks a per-frame routine from cameraMode, then
 * records how fast the camera moved. Most routines work through two helper transforms:
 * walkCycleVector is a pivot that is raised to a stair or player height and turned to face it, and
 * camPosVector has its local z offset eased to a mode-specific distance. The camera then copies or
 * eases toward camPosVector (or cameraTarget) and turns toward the player. PlayerControl events
 * change the mode, the followed player and the stair range. Coroutines run timed moves (tower
 * cinematic, stair move, shake) and a thunder loop that restarts itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake stores the most recently awoken component in the static instance field, so other code can
/// reach it without a reference.
/// </summary>
public class CameraScenematic : MonoBehaviour {

	/// <summary>
	/// LateUpdate has a case for eleven of these values. AfterBroom, None and Tracking have no
	/// case, so in those modes the camera is left where it is and only CalculateSpeed runs.
	/// </summary>
	public enum CameraMode
	{
		walkCycle,
		SnakeScene,
		LadderScene,
		WiningMode,
		DiceTray,
		TowerScenematics,
		LookArroundMode,
		BroomEntry,
		BroomMoving,
		AfterBroom,
		HelicopterLadder,
		MeteorShower,
		None,
		Tracking
	}

    public static CameraScenematic instance;
    /// <summary>
    /// Player the follow modes look at. ChangeCameraStatics replaces it, and modes that check it do
    /// nothing for the frame when it is missing or destroyed.
    /// </summary>
    public Transform targetBoy;
    /// <summary>
    /// Local z offset for camPosVector in WalkCycle3, SetLook, the stair move and the tower modes.
    /// TowerCinematicsThread scales it during the cinematic and restores the saved value when it
    /// ends.
    /// </summary>
    public float distance;
    /// <summary>
    /// Intermediate point that eases toward a spot on camPosVector's local x axis. The helicopter
    /// and walk modes then copy its position into the camera.
    /// </summary>
    public Transform cameraTarget;
    /// <summary>
    /// Local x offset passed to camPosVector.TransformPoint when placing cameraTarget.
    /// </summary>
    public float cameraTargetforward;
    public Transform snakeTarget;
    public Transform snakeLookTarget;
    /// <summary>
    /// Pivot whose height follows the player or a waypoint and whose rotation is aimed at a look
    /// point. The camera placement is derived from it.
    /// </summary>
    public Transform walkCycleVector;
    public Transform camPosVector;
    /// <summary>
    /// Pose the camera eases toward in SnakeScene mode.
    /// </summary>
    public Transform cinematicAnimator;
    /// <summary>
    /// Evaluated at |0.5 - progress| in TowerCinematicsThread to widen distance around the midpoint
    /// of the move.
    /// </summary>
    public AnimationCurve towerScenematicCurve;
    /// <summary>
    /// Maps coroutine progress (0..1, and up to 1.1 in the tower cinematic) to a blend factor
    /// between the start and target pivot poses.
    /// </summary>
    public AnimationCurve towerDistanceCurve;
    public AnimationCurve walkCycleMovementCurve;
    /// <summary>
    /// Maps tower climb progress to crv, which is then clamped to 0..1.
    /// </summary>
    public AnimationCurve towerCinematicDistanceCurve;
    public CameraMode cameraMode;

    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    internal Transform thisTransform;
	/// <summary>
	/// Index into currentPlayer.wayPoints that the tower cinematic aims at.
	/// TowerCinematicWaypointHandler advances it until it equals snlTargetPosition.
	/// </summary>
	internal int wayPointCam;
	internal int targetWayPointCam;
	internal Quaternion startRotationOfWayPoint;
    /// <summary>
    /// A value of 1 selects WalkCycle and any other value selects WalkCycle3. The values 2 and 3
    /// also change how SetFromAndToPosOfWalkCycleVector maps the stair range.
    /// </summary>
    internal int walkCycleMechanism = 1;
	/// <summary>
	/// Grows by 0.05 every DiceMode frame. Nothing in this class resets it, so the dice move gets
	/// faster the longer that mode runs.
	/// </summary>
	internal float timeCounter = 0f;
	/// <summary>
	/// Set when WalkCycle2 or TowerScenematicsUpSide2 starts its coroutine, so later frames skip
	/// starting another one. This class does not clear it.
	/// </summary>
	internal bool isTowerScenematics = false;
    /// <summary>
    /// Zero means not measured yet. WalkCycle2 fills it on first use.
    /// </summary>
    internal float distanceBetweenStairs = 0f;
    /// <summary>
    /// Stair indices set by SetFromAndToPosOfWalkCycleVector. WalkCycle3 aims at toStairPos and
    /// uses their difference to set the turn rate.
    /// </summary>
    internal int fromStairPos;
    internal int toStairPos;
    /// <summary>
    /// Zero selects the per-frame tower follow. Any other value starts the single timed tower
    /// coroutine.
    /// </summary>
    internal int towerCinematicMechanism = 0;
    /// <summary>
    /// Placed ahead of the pivot during the tower follow. CheckForParticles hides it.
    /// </summary>
    public Transform trails;
	/// <summary>
	/// Camera speed in units per second, updated once per LateUpdate. CheckForPole uses it as a
	/// threshold and to set pitch.
	/// </summary>
	internal float cameraSpeed;
	public ScreenOverlay thunderEffectsOverlay;
	public Transform lightningStrike;
	internal Vector3 prevCamPosition;
	/// <summary>
	/// Pose that SmoothFollow chases in BroomMoving mode.
	/// </summary>
	internal Transform broomStickCameraTarget;
    /// <summary>
    /// Scratch values for the per-frame tower cinematic. TowerCinematicInitialize recomputes all of
    /// them each frame before the handlers read them.
    /// </summary>
    private int actualDist;
    private float maintainDist;
    private float crv;
    private Vector3 targetLook;
    private float speed;
    /// <summary>
    /// Four padded distances built in Start. They are indexed by GameManager.Instance.turnCounter,
    /// so that counter must stay within 0..3.
    /// </summary>
    List<float> minDistance;
    private float timeSinceLastWoosh;
    /// <summary>
    /// Camera position before MeteorShowerWalk moves it this frame.
    /// </summary>
    private Vector3 prevPos;

    void Awake()
    {
        instance = this;
        thisTransform = transform;
        // Seeding this makes the first speed measurement start from the real camera position
        // instead of the origin.
        prevCamPosition = thisTransform.position;
    }
	// Use this for initialization
	void Start () {
        // Runs in Start, after all Awake calls, because it reads the stairs through
        // GameManager.Instance.
        InitializeDistance();
        // Started by name with a random duration of 0.2 to 1 second. The coroutine restarts itself
        // the same way, so the thunder keeps looping.
        StartCoroutine("ThunderBoltEffects", Random.Range (0.2f, 1f));
    }

    void OnEnable()
    {
        // These static event subscriptions are paired with the removals in OnDisable, so a
        // disabled camera stops reacting to player events.
        PlayerControl.changeCameraTraget += ChangeCameraStatics;
        PlayerControl.changeCamera += ChangeCameraMode;
    }

    void OnDisable()
    {
        PlayerControl.changeCameraTraget -= ChangeCameraStatics;
        PlayerControl.changeCamera -= ChangeCameraMode;
    }

    // Update is called once per frame
    void LateUpdate () {
		// Runs in LateUpdate, so each routine reads player positions after this frame's movement
		// updates.
		switch (cameraMode) {
		case CameraMode.LadderScene:
			CameraModeLadder ();
			break;
		case CameraMode.walkCycle:
			if (walkCycleMechanism == 1) {
				WalkCycle ();
			} else {
				WalkCycle3 ();
			}
			break;
		case CameraMode.SnakeScene:
			CameraModeSnake ();
			break;
		case CameraMode.WiningMode:
			LookAroundScenematic ();
			break;
		case CameraMode.DiceTray:
			DiceMode ();
			break;
		case CameraMode.TowerScenematics:
            if (towerCinematicMechanism == 0)
            {
                TowerScenematicsUpSide();
            }
            else
            {
                TowerScenematicsUpSide2();
            }
			break;
		case CameraMode.LookArroundMode:
			LookAroundScenematic ();
			break;
		case CameraMode.BroomEntry:
			BroomEntry ();
			break;
		case CameraMode.BroomMoving:
			BroomMovements ();
			break;
		case CameraMode.HelicopterLadder:
			HeliCopterRoundLadder ();
			break;
		case CameraMode.MeteorShower:
			MeteorShowerWalk ();
			break;
		}
        // Measures the displacement since the last LateUpdate, so it includes any movement made by
        // coroutines this frame.
        CalculateSpeed();
	}

    /// <summary>
    /// Builds one entry per stair slot of the first stairs child: the distance from the pivot to
    /// differentStairPosParent[k], plus padding of 8, 6, 4 and 2 for k = 0..3. For example, a slot
    /// 20 units away gives 28. The four slots must exist.
    /// </summary>
    private void InitializeDistance()
    {
        minDistance = new List<float>();
        minDistance.Add(Vector3.Distance(walkCycleVector.position, GameManager.Instance.stairs.transform.GetChild(0).GetComponent<StairConfig>().differentStairPosParent[0].position) + 8f);
        minDistance.Add(Vector3.Distance(walkCycleVector.position, GameManager.Instance.stairs.transform.GetChild(0).GetComponent<StairConfig>().differentStairPosParent[1].position) + 6f);
        minDistance.Add(Vector3.Distance(walkCycleVector.position, GameManager.Instance.stairs.transform.GetChild(0).GetComponent<StairConfig>().differentStairPosParent[2].position) + 4f);
        minDistance.Add(Vector3.Distance(walkCycleVector.position, GameManager.Instance.stairs.transform.GetChild(0).GetComponent<StairConfig>().differentStairPosParent[3].position) + 2f);
    }

	/// <summary>
	/// Eases toward the target pose by a fraction of the gap each frame: 20·dt for position and
	/// 10·dt for rotation. At 60 fps that is about 0.33 and 0.17. Lerp clamps t at 1, so below 20
	/// fps the position snaps to the target.
	/// </summary>
	private void SmoothFollow(Transform target)
	{
		thisTransform.position = Vector3.Lerp (thisTransform.position, target.position, Time.deltaTime * 20f);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, target.rotation,  Time.deltaTime * 10f);
	}

	/// <summary>
	/// Places the camera behind the target along the target's yaw alone and points it at the
	/// target. It returns early when the target is gone.
	/// </summary>
	private void SmoothFollow2(Transform target)
	{
		if (!target) {// is the target destroyed?     
			return;       
		}

		// Calculate the current rotation angles       
		var wantedRotationAngle = target.eulerAngles.y;       
		var wantedHeight = target.position.y + height;        

		var currentRotationAngle = target.eulerAngles.y;       
		var currentHeight = thisTransform.position.y;        

		// Damp the rotation around the y-axis       
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);        

		// Damp the height       
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);        

		// Convert the angle into a rotation       
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);        

		// Place the camera 5 meters behind the target       
		thisTransform.position = target.position;       
		// The offset uses a yaw-only rotation, so the camera sits 5 units back horizontally at the
		// target's own height.
		thisTransform.position -= currentRotation * Vector3.forward * 5f;        

		// Always look at the target      
		thisTransform.LookAt (target);
	}

	/// <summary>
	/// Raises the pivot toward the player's height and aims it at a point half of height above the
	/// player. It pushes camPosVector out to 30 and lets cameraTarget drift toward camPosVector's
	/// local x offset. The camera copies that point and slowly turns to the player.
	/// </summary>
	private void HeliCopterRoundLadder()
	{
		if (!targetBoy)
			return;
		Vector3 targetPos = targetBoy.position + targetBoy.up * height * 0.5f;

		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, new Vector3(walkCycleVector.position.x, targetBoy.position.y, walkCycleVector.position.z), Time.deltaTime * 2f);
		walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, Quaternion.LookRotation ((targetPos - walkCycleVector.position).normalized), Time.deltaTime * 5f);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 30f), Time.deltaTime);
		// camPosVector faces from the look point back toward the pivot and keeps its own up vector
		// as the up reference.
		camPosVector.rotation = Quaternion.Lerp(camPosVector.rotation, Quaternion.LookRotation((walkCycleVector.position - targetPos).normalized, camPosVector.up), Time.deltaTime * 2f);
		cameraTarget.position = Vector3.Lerp (cameraTarget.position, camPosVector.TransformPoint (cameraTargetforward, 0, 0), Time.deltaTime);
		var pos = cameraTarget.position;
		// Clamping y to 0.1..1000 keeps the camera from dropping to or below the ground plane.
		thisTransform.position = new Vector3 (pos.x, Mathf.Clamp (pos.y, 0.1f, 1000), pos.z);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation ((targetBoy.position - thisTransform.position).normalized), Time.deltaTime * 2f);
       
    }


	/// <summary>
	/// Follows like WalkCycle, with three differences: the aim point is 2 units below the player,
	/// the side offset is a fixed -25, and the camera looks back toward where it was at the start
	/// of the frame. That last one means it faces opposite to its own motion.
	/// </summary>
	private void MeteorShowerWalk()
	{
		if (!targetBoy)
			return;
		Vector3 targetPos = targetBoy.position + targetBoy.up * (-2);
        prevPos = thisTransform.position;
		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, new Vector3(walkCycleVector.position.x, targetBoy.position.y, walkCycleVector.position.z), Time.deltaTime * 0.5f);
		walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, Quaternion.LookRotation ((targetPos - walkCycleVector.position).normalized), Time.deltaTime);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 30f), Time.deltaTime);

        camPosVector.rotation = Quaternion.Lerp(camPosVector.rotation, Quaternion.LookRotation((walkCycleVector.position - targetPos).normalized, camPosVector.up), Time.deltaTime);

		cameraTarget.position = Vector3.Lerp (cameraTarget.position, camPosVector.TransformPoint (-25, 0, 0), Time.deltaTime * 2f);
		var pos = cameraTarget.position;
		thisTransform.position = new Vector3 (pos.x, Mathf.Clamp (pos.y, 0.1f, 1000), pos.z);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation ((prevPos - thisTransform.position).normalized), Time.deltaTime);
	}

	/// <summary>
	/// Standard walk follow. The pivot drifts to the player's height at 0.5·dt and aims at a point
	/// height above the player. camPosVector eases out to 40 and cameraTarget eases toward the x
	/// offset. The camera copies cameraTarget's position, clamped in y, and turns toward the
	/// player.
	/// </summary>
	private void WalkCycle()
	{
		if (!targetBoy)
			return;
		Vector3 targetPos = targetBoy.position + targetBoy.up * height;

		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, new Vector3(walkCycleVector.position.x, targetBoy.position.y, walkCycleVector.position.z), Time.deltaTime * 0.5f);
		walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, Quaternion.LookRotation ((targetPos - walkCycleVector.position).normalized), Time.deltaTime);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 40f), Time.deltaTime);
		camPosVector.rotation = Quaternion.Lerp(camPosVector.rotation, Quaternion.LookRotation((walkCycleVector.position - targetPos).normalized, camPosVector.up), Time.deltaTime);

		cameraTarget.position = Vector3.Lerp (cameraTarget.position, camPosVector.TransformPoint (cameraTargetforward, 0, 0), Time.deltaTime * 2f);
		var pos = cameraTarget.position;
		thisTransform.position = new Vector3 (pos.x, Mathf.Clamp (pos.y, 0.1f, 1000), pos.z);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation ((targetBoy.position - thisTransform.position).normalized), Time.deltaTime);
	}

    /// <summary>
    /// Measures the pivot's distance to waypoint 2 once, turns the camera toward the player, then
    /// starts MoveFromToStairs on the first call only. For example, with current stair 5,
    /// toStairPos 12 and dt 0.02, it moves from 4 to 11 over (12-5)·40·0.02 = 5.6 seconds.
    /// </summary>
    private void WalkCycle2()
    {
        if (distanceBetweenStairs == 0)
        {
            distanceBetweenStairs = Vector3.Distance(walkCycleVector.position, GameManager.Instance.currentPlayer.wayPoints[2].middlePoint.position);
        }

        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.LookRotation((targetBoy.position - thisTransform.position).normalized), Time.deltaTime * 2f);

        if (!targetBoy || isTowerScenematics)
            return;
        isTowerScenematics = true;
        StartCoroutine(MoveFromToStairs(Mathf.Clamp(GameManager.Instance.currentPlayer.currentStairPosition - 1, 1, 99), Mathf.Clamp(toStairPos == 1 ? toStairPos + 1 : toStairPos  -1, 1, 99), false, (toStairPos - GameManager.Instance.currentPlayer.currentStairPosition) * 40 * Time.deltaTime));
    }

	/// <summary>
	/// Aims the pivot at the point height above waypoint toStairPos and raises it toward that
	/// height. The camera snaps to camPosVector and only its rotation is eased.
	/// </summary>
	private void WalkCycle3()
	{
        Vector3 wayPointOfPlayer = GameManager.Instance.currentPlayer.wayPoints[toStairPos].middlePoint.TransformPoint(0, height, 0);
        Vector3 targetPos = new Vector3(walkCycleVector.position.x, wayPointOfPlayer.y, walkCycleVector.position.z);

		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, targetPos, Time.deltaTime * 0.6f);
		Quaternion targetrot = Quaternion.LookRotation (wayPointOfPlayer - walkCycleVector.position);
		// The turn rate depends on the stair span. Mechanism 2 uses 0.03·(1+span), which turns
		// faster on longer spans. Other mechanisms use 0.5·(13-span), which turns slower. A span
		// of 4 gives 0.15·dt and 4.5·dt. With a span of 13 or more the factor is zero or negative,
		// Lerp clamps it to 0, and the pivot stops turning.
		if (walkCycleMechanism == 2)
			walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, targetrot, Time.deltaTime * 0.03f * (1 + (toStairPos < fromStairPos ? fromStairPos - toStairPos : toStairPos - fromStairPos)));
		else
			walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, targetrot, Time.deltaTime * 0.5f * (13 - (toStairPos < fromStairPos ? fromStairPos - toStairPos : toStairPos - fromStairPos)));
		// Keeping only yaw stops the pivot from pitching or rolling toward the look point.
		walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, distance), Time.deltaTime);
        thisTransform.position = camPosVector.position;
        thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation((targetBoy.position - thisTransform.position).normalized), Time.deltaTime * 2f);
	}
    
    /// <summary>
    /// Per-frame tower climb. It computes progress and speed, lifts the look point, advances the
    /// waypoint, turns and raises the pivot, then places camPosVector and the camera. The handlers
    /// read values set by TowerCinematicInitialize, so they must run in this order.
    /// </summary>
    private void TowerScenematicsUpSide()
    {
        // Returns only when the player is missing and also not climbing. Either condition alone
        // lets the frame continue.
        if (!targetBoy && !GameManager.Instance.currentPlayer.climbController.IsClimbing)
            return;
		TowerCinematicInitialize ();
		// Lifts the look point by crv·5·height + height, clamped to 4..25. With height 5 and crv
		// 0.2 it is raised by 10.
		targetLook.y += Mathf.Clamp(crv * 5 * height + height, 4f, 25f);
		TowerCinematicWaypointHandler ();
		TowerCinematicRotationHandler ();
		TowerCinematicsVectorPositionHandler ();
		// Uses a fixed factor of 0.8 per frame, not scaled by deltaTime, so the camera almost
		// snaps to face the pivot.
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation (walkCycleVector.position - thisTransform.position), 0.8f);
    }

	/// <summary>
	/// Progress comes from wayPointCam·100 / (snlTargetPosition - oldTarget), with a zero span
	/// replaced by 0.01, then (100 - p)/100. For example, waypoint 10 with a span of 20 gives 50,
	/// then 0.5. The integer actualDist is then reused for the stairs left from the current
	/// position. speed stays within 0.03..0.125 because crv is at most 1.
	/// </summary>
	void TowerCinematicInitialize()
	{
		actualDist = GameManager.Instance.currentPlayer.snlTargetPosition - GameManager.Instance.currentPlayer.oldTarget;
		maintainDist = wayPointCam * 100 / (actualDist == 0 ? 0.01f : actualDist);
		maintainDist = (100f - maintainDist) / 100f;
		crv = towerCinematicDistanceCurve.Evaluate (maintainDist);
		crv = Mathf.Clamp (crv, 0f, 1f);
		actualDist = GameManager.Instance.currentPlayer.snlTargetPosition - GameManager.Instance.currentPlayer.currentStairPosition;
		targetLook = GameManager.Instance.currentPlayer.wayPoints [wayPointCam].middlePoint.position;
		speed = Mathf.Clamp(crv/8, 0.03f, 0.8f);
	}

	void TowerCinematicWaypointHandler()
	{
		// The offset is not normalized, so this passes once the waypoint lies more than 0.995
		// units ahead along the pivot's forward axis. That lets the index step forward frame after
		// frame.
		if(Vector3.Dot(walkCycleVector.forward, (GameManager.Instance.currentPlayer.wayPoints [wayPointCam].middlePoint.position - walkCycleVector.position))  > 0.995f)
		{
			if(wayPointCam < (GameManager.Instance.currentPlayer.snlTargetPosition))
			{
				wayPointCam++;
			}
			else
			{
                // At the final waypoint the index stays put and the current pivot rotation is
                // recorded.
                startRotationOfWayPoint = walkCycleVector.rotation;
			}
		}
	}

	/// <summary>
	/// In the last six waypoints camPosVector eases to 48. At the final waypoint the camera eases
	/// in once the pivot faces it within a dot of 0.993, and snaps to camPosVector otherwise.
	/// Earlier, the distance grows with crv: with distance 30 and crv 0.4, z targets 48.
	/// </summary>
	void TowerCinematicsVectorPositionHandler()
	{
		if (GameManager.Instance.currentPlayer.snlTargetPosition - 6 <= wayPointCam) {

			camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 48f), Time.deltaTime);
			if (GameManager.Instance.currentPlayer.snlTargetPosition == wayPointCam) {
				if (Vector3.Dot (walkCycleVector.forward, (GameManager.Instance.currentPlayer.wayPoints [GameManager.Instance.currentPlayer.snlTargetPosition].middlePoint.position - walkCycleVector.position).normalized) > 0.993f) {
					camPosVector.LookAt (walkCycleVector);
					thisTransform.position = Vector3.Lerp (thisTransform.position, camPosVector.position, Time.deltaTime);
				} else {
					camPosVector.LookAt (walkCycleVector);
					thisTransform.position = camPosVector.position;
				}
			}else
			{
				camPosVector.LookAt (walkCycleVector);
				thisTransform.position = camPosVector.position;
			}
		}else{
			camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, crv * 1.5f * distance + distance), Time.deltaTime * 2f);
			camPosVector.LookAt (walkCycleVector);
			thisTransform.position = camPosVector.position;
		}
		// Mathf.Clamp(30, min, 100) returns the larger of 30 and min, so the trails sit at least
		// 30 units ahead. For example, min 42 places them 42 ahead.
		trails.position = walkCycleVector.position + ((walkCycleVector.forward * Mathf.Clamp (30f, minDistance[GameManager.Instance.turnCounter], 100f)));
	}

	/// <summary>
	/// With fewer than 30 stairs left, the pivot uses speed·1.5 per frame. Otherwise the integer
	/// quotient actualDist/30 scales the factor: 30..59 gives ×1, 60..89 gives ×2, and rotation
	/// gets twice that. With speed 0.05 and 65 stairs left, position uses 0.1 and rotation 0.2.
	/// </summary>
	void TowerCinematicRotationHandler()
	{
		if (actualDist < 30) {
			walkCycleVector.position = Vector3.Lerp(walkCycleVector.position, new Vector3(walkCycleVector.position.x, GameManager.Instance.currentPlayer.wayPoints [wayPointCam].middlePoint.position.y, walkCycleVector.position.z), speed * 1.5f);
			walkCycleVector.rotation = Quaternion.Lerp(walkCycleVector.rotation, Quaternion.LookRotation((targetLook - walkCycleVector.position).normalized), speed * 1.5f);
		} else {
			walkCycleVector.position = Vector3.Lerp(walkCycleVector.position, new Vector3(walkCycleVector.position.x, GameManager.Instance.currentPlayer.wayPoints [wayPointCam].middlePoint.position.y, walkCycleVector.position.z), speed * (actualDist/30));
			walkCycleVector.rotation = Quaternion.Lerp(walkCycleVector.rotation, Quaternion.LookRotation((targetLook - walkCycleVector.position).normalized), speed * (2*(actualDist/30)));
		}
	}


    private void TowerScenematicsUpSide2()
    {
        // Reads as (no player and not climbing) or already started, so the coroutine starts at
        // most once while the flag stays set.
        if (!targetBoy && !CharacterControl.Instance.playerClimbController.IsClimbing || isTowerScenematics)
            return;
        CallTowerCinematicsThread();
        isTowerScenematics = true;
    }

    /// <summary>
    /// Captures the start and target poses before the coroutine runs. The target keeps the pivot's
    /// x and z, takes the target waypoint's height, and faces that waypoint. The cinematic lasts 5
    /// units of time.
    /// </summary>
    private void CallTowerCinematicsThread()
    {
        Vector3 wayPointOfPlayer = GameManager.Instance.currentPlayer.wayPoints[GameManager.Instance.currentPlayer.snlTargetPosition].middlePoint.position;

        Vector3 targetPos = new Vector3(walkCycleVector.position.x, wayPointOfPlayer.y, walkCycleVector.position.z);
        Quaternion targetRot = Quaternion.LookRotation(wayPointOfPlayer - walkCycleVector.position);
        Vector3 initPos = new Vector3(walkCycleVector.position.x, walkCycleVector.position.y, walkCycleVector.position.z);
        Quaternion initRot = new Quaternion(walkCycleVector.rotation.x, walkCycleVector.rotation.y, walkCycleVector.rotation.z, walkCycleVector.rotation.w);
        Quaternion thisTrans = new Quaternion(thisTransform.rotation.x, thisTransform.rotation.y, thisTransform.rotation.z, thisTransform.rotation.w);
        StartCoroutine(TowerCinematicsThread(5, wayPointOfPlayer, targetPos, targetRot, initPos, initRot, thisTrans));
    }

    /// <summary>
    /// Snake mode hands the camera to the animated cinematicAnimator pose with exponential easing.
    /// </summary>
    private void CameraModeSnake()
    {
        thisTransform.position = Vector3.Lerp(thisTransform.position, cinematicAnimator.position, Time.deltaTime * 10);
        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, cinematicAnimator.rotation, Time.deltaTime * 5f);
    }

    /// <summary>
    /// Follows the character and backs off along its forward axis, scaled by timeScale. During the
    /// snake cinematic it pushes forward when timeScale is below 0.2 and pulls back otherwise, then
    /// eases toward the damped height.
    /// </summary>
    private void CameraModeSnake2()
    {
        // Calculate the current rotation angles
        float wantedRotationAngle = 0f;
        float wantedHeight = snakeTarget.position.y + 0.3f;
        float currentRotationAngle = thisTransform.eulerAngles.y;
        float currentHeight = thisTransform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, Time.deltaTime * 0.1f);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime * 10f);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        thisTransform.position = Vector3.Lerp(thisTransform.position, CharacterControl.Instance.thisTransform.position, Time.deltaTime * 5f);
        thisTransform.position = Vector3.Lerp(thisTransform.position, thisTransform.position - CharacterControl.Instance.thisTransform.forward * 2 * Time.timeScale, Time.deltaTime * 5f);
        if (SankeAnimationControl.Instance.isScenematic)
        {
            if (Time.timeScale < 0.2f)
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, thisTransform.position + thisTransform.forward * 50 * Time.timeScale, Time.deltaTime * 5f);
            }
            else
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, thisTransform.position - thisTransform.forward * 10 * Time.timeScale, Time.deltaTime);
            }


        }
        thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(thisTransform.position.x, currentHeight, thisTransform.position.z), Time.deltaTime * 50f);

        // Always look at the target
        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, currentRotation, Time.deltaTime);
        // LookAt replaces the rotation set on the line before, so snakeLookTarget decides the
        // final orientation.
        thisTransform.LookAt(snakeLookTarget);

    }

	/// <summary>
	/// Orbit view used for winning and look-around. The pivot drifts to (0,170,0) and spins 0.2
	/// degrees per frame, which is 12°/s at 60 fps. camPosVector moves out to 70, and the camera
	/// looks 50 units below the pivot along its up axis.
	/// </summary>
	private void LookAroundScenematic()
	{
		thisTransform.position = Vector3.Lerp (thisTransform.position, camPosVector.position, Time.deltaTime * 2);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation (walkCycleVector.position + walkCycleVector.up * -50f - thisTransform.position), Time.deltaTime * 2);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 70f), Time.deltaTime);
		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, new Vector3 (0.0f, 170.0f, 0.0f), Time.deltaTime * 2);
		walkCycleVector.Rotate (Vector3.up * 0.2f);
	}

	/// <summary>
	/// Aims the pivot 5 units above the player and pushes camPosVector to 42. Unlike the walk
	/// modes, the camera eases toward camPosVector instead of copying it.
	/// </summary>
	private void CameraModeLadder()
	{
		if (!targetBoy)
			return;
		Vector3 targetPos = targetBoy.position;
		targetPos.y += 5f;

		walkCycleVector.position = Vector3.Lerp (walkCycleVector.position, new Vector3(walkCycleVector.position.x, targetBoy.position.y, walkCycleVector.position.z), Time.deltaTime * 0.5f);
		walkCycleVector.rotation = Quaternion.Lerp (walkCycleVector.rotation, Quaternion.LookRotation ((targetPos - walkCycleVector.position).normalized), Time.deltaTime);

		camPosVector.localPosition = Vector3.Lerp (camPosVector.localPosition, new Vector3 (0f, 0f, 42f), Time.deltaTime * 2f);
		thisTransform.position = Vector3.Lerp (thisTransform.position, camPosVector.position, Time.deltaTime);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, Quaternion.LookRotation ((targetBoy.position - thisTransform.position).normalized), Time.deltaTime * 0.5f);
	}

	/// <summary>
	/// Only turns the camera toward the broom clone and leaves its position unchanged.
	/// </summary>
	private void BroomEntry()
	{
		Quaternion targetRot = Quaternion.LookRotation (AnimationController.instance.broomStickCloneReference.thisTransform.position - thisTransform.position);
		thisTransform.rotation = Quaternion.Lerp (thisTransform.rotation, targetRot, Time.deltaTime);
	}

	private void BroomMovements()
	{
		SmoothFollow (broomStickCameraTarget);
	}

	public void CalculateSpeed()
	{
		// Distance over frame time. For example, 0.5 units in 0.02 seconds is 25 units per second.
		cameraSpeed = Vector3.Distance (prevCamPosition, thisTransform.position) / Time.deltaTime;
		prevCamPosition = thisTransform.position;
	}

	/// <summary>
	/// Hides the trails, ladder and ladder particles, changing each one only when it is active.
	/// </summary>
	public void CheckForParticles()
	{
		if (trails.gameObject.activeSelf)
		{
			trails.gameObject.SetActive(false);
		}
		if (AnimationController.instance.ladder.activeSelf)
			AnimationController.instance.ladder.SetActive (false);
		if (AnimationController.instance.ladderParticles.activeSelf)
			AnimationController.instance.ladderParticles.SetActive (false);

	}

	/// <summary>
	/// Handler for PlayerControl.changeCamera. The new mode takes effect at the next LateUpdate.
	/// </summary>
	public void ChangeCameraMode(CameraMode mode)
	{
		cameraMode = mode;
	}


    /// <summary>
    /// Snaps the pivot to lookPos's height and aims it height units above it along its up axis. The
    /// camera moves to camPosVector without being re-aimed.
    /// </summary>
    public void SetLook(Transform lookPos)
    {
        walkCycleVector.position = new Vector3(walkCycleVector.position.x, lookPos.position.y, walkCycleVector.position.z);
        walkCycleVector.LookAt(lookPos.position + lookPos.up * height);

        camPosVector.localPosition = Vector3.Lerp(camPosVector.localPosition, new Vector3(0f, 0f, distance), Time.deltaTime * 2f);
        thisTransform.position = camPosVector.position;
    }

    /// <summary>
    /// Mechanism 2 widens the range to from-6 .. to+2. Mechanism 3 swaps the ends to to+6 .. from.
    /// Both clamp to 1..99, so from 10 to 15 gives 4..17 or 21..10. Other mechanisms use the values
    /// unclamped, so they must be valid waypoint indices.
    /// </summary>
    public void SetFromAndToPosOfWalkCycleVector(int from, int to)
    {
		if (walkCycleMechanism == 2) {
			fromStairPos = Mathf.Clamp (from - 6, 1, 99);
			toStairPos = Mathf.Clamp (to + 2, 1, 99);
		} else if (walkCycleMechanism == 3) {
			fromStairPos = Mathf.Clamp (to + 6, 1, 99);
			toStairPos = Mathf.Clamp (from, 1, 99);
		} else {
			fromStairPos = from;
			toStairPos = to;
		}
        // The pivot starts 10 units above the from waypoint, turned with yaw only toward a point
        // height above the player. The camera then snaps to camPosVector and looks at the pivot.
        Vector3 wayPointOfPlayer = GameManager.Instance.currentPlayer.wayPoints[fromStairPos].middlePoint.position + Vector3.up * 10;
        Vector3 targetPos = new Vector3(walkCycleVector.position.x, wayPointOfPlayer.y, walkCycleVector.position.z);
        walkCycleVector.position = targetPos;
        Quaternion targetRot = Quaternion.LookRotation(targetBoy.position + targetBoy.up * height - walkCycleVector.position);
        walkCycleVector.rotation = targetRot;
        walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);

        camPosVector.localPosition = Vector3.Lerp(camPosVector.localPosition, new Vector3(0f, 0f, 50f), Time.deltaTime);
		thisTransform.position = camPosVector.position;
       	thisTransform.LookAt (walkCycleVector);
    }

    public void ShakeCameraFor(float shakeThreshold, float time)
    {
        StartCoroutine(ShakeCamera(shakeThreshold, time));
    }

    /// <summary>
    /// The blend factor dt·timeCounter starts near zero and rises 0.05 per frame, so the move
    /// starts gently and then tightens. The goal is 15 units above the dice, converted into the
    /// parent's space, so the camera must have a parent.
    /// </summary>
    public void DiceMode()
    {
		float smootheness = Time.deltaTime * timeCounter;
        Vector3 posToGo = Dice.Instance.transform.position + Vector3.up * 15f;
        // Looks straight down, with world back as up, so the top of the view points toward -z.
        Quaternion lookatForDice = Quaternion.LookRotation(Vector3.down, Vector3.back);
		thisTransform.localPosition = Vector3.Slerp (thisTransform.localPosition, thisTransform.parent.InverseTransformPoint (posToGo), smootheness);
        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, lookatForDice, smootheness * 0.8f);
        timeCounter += 0.05f;
    }


    /// <summary>
    /// Handler for PlayerControl.changeCameraTraget. currentPlayer must be set before
    /// SetFromAndToPosOfWalkCycleVector runs, because that method reads currentPlayer's waypoints.
    /// </summary>
    public void ChangeCameraStatics(Transform trans, int from, int to)
    {
        targetBoy = trans;
        GameManager.Instance.currentPlayer = trans.GetComponent<PlayerControl>();
        SetFromAndToPosOfWalkCycleVector(from, to);
    }

	public void SetLightningStrike(Vector3 pos)
	{
		thunderEffectsOverlay.enabled = true;
		// The float Range gives an intensity between 0.2 and 6.
		thunderEffectsOverlay.intensity = Random.Range (0.2f, 6f);
		lightningStrike.position = pos;
	}

	/// <summary>
	/// Above 10 units per second it checks colliders within 10 units. At the first one not named
	/// Spiral_Stair, it plays one woosh at the nearest collider in the whole set, records the time
	/// and stops. Pitch is 2 - clamp(speed/200, 0.5, 0.8): speed 120 gives 1.4, under 100 gives
	/// 1.5, and over 160 gives 1.2.
	/// </summary>
	private void CheckForPole()
	{
		if(cameraSpeed > 10)
		{
			Collider[] nearPoles = Physics.OverlapSphere(thisTransform.position, 10f);
			for(int i = 0; i < nearPoles.Length; i++)
			{
				if(!(nearPoles[i].name.Equals("Spiral_Stair")))
				{
					AudioObject audio = SoundManager.soundInstance.PlayWoosh(GetNearestpole(nearPoles).transform);
					if(audio!= null)
						audio.audio.pitch = 2f - Mathf.Clamp(cameraSpeed/200, 0.5f, 0.8f);
					timeSinceLastWoosh = Time.time;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Starts from the first collider with a 100-unit cutoff and keeps the closest transform
	/// position under that cutoff. If none is closer, it returns the first collider. The array must
	/// not be empty.
	/// </summary>
	private Collider GetNearestpole(Collider[] poles)
	{
		Collider returnCollider = poles[0];
		float dist = 100;
		for(int i = 0; i < poles.Length; i++)
		{
			float poleDist = Vector3.Distance(poles[i].transform.position, thisTransform.position);
			if(poleDist  < dist)
			{
				returnCollider = poles[i];
				dist = poleDist;
			}
		}
		return returnCollider;
	}

	/// <summary>
	/// The result uses only the camera's right and forward axes and is not added to the camera
	/// position. ThunderBoltEffects then overwrites its y.
	/// </summary>
	private Vector3 GetPosition()
	{
		// Integer Random.Range excludes its maximum. One time in five the strike goes sideways:
		// Range(0, 2) picks the side, so the side offset is -500 or 500, with a forward offset
		// of -450..449. Otherwise Range(-1, 5) > 0 holds for 4 of 6 values, so the strike is 550
		// ahead twice as often as 550 behind, with a side offset of -450..449.
		return (Random.Range (0, 5) == 0 ? thisTransform.right * (Random.Range (0, 2) == 0 ? -500f : 500f) + thisTransform.forward * (Random.Range (-450, 450)) : thisTransform.forward * (Random.Range (-1, 5) > 0 ? 550 : -550) + thisTransform.right * (Random.Range (-450, 450)));
	}

    /// <summary>
    /// Restores the distance saved at the start of the cinematic, points the waypoint at the new
    /// ladder target, and hands control to LadderScene mode.
    /// </summary>
    private void EndTowerCinematicsThread(float defaultDistance)
    {
		wayPointCam = CharacterControl.Instance.newLadderTargetPos;
        distance = defaultDistance;
        cameraMode = CameraMode.LadderScene;
    }

	private void PlayThunderBoltStrikeWhenOpen(Vector3 position)
	{
		// Integer Range(0, 3) yields 0, 1 or 2, so a strike fires on about one call in three.
		bool playSound = Random.Range (0, 3) == 0 ? true : false;
		if(playSound)
		{
			SetLightningStrike (position);
			lightningStrike.gameObject.SetActive (true);
			SoundManager.soundInstance.PlayThunderBoltStrike (lightningStrike.transform);
		}
	}

    /// <summary>
    /// Each axis gets a random value within ±maxEffect/2 of the start. With maxEffect 2 the camera
    /// jitters within ±1 unit.
    /// </summary>
    private Vector3 GetRandomPositionForShakeCamera(Vector3 initPosition, float maxEffect)
    {
        return new Vector3()
        {
            x = Random.Range(initPosition.x - maxEffect / 2, initPosition.x + maxEffect / 2),
            y = Random.Range(initPosition.y - maxEffect / 2, initPosition.y + maxEffect / 2),
            z = Random.Range(initPosition.z - maxEffect / 2, initPosition.z + maxEffect / 2)
        };
    }

    /// <summary>
    /// Euler jitter is widest on roll and narrowest on yaw. With maxEffect 4 it is ±2° pitch, ±1°
    /// yaw and ±4° roll.
    /// </summary>
    private Vector3 GetRandomRotationForShakeCamera(Vector3 initRotation, float maxEffect)
    {
        return new Vector3()
        {
            x = Random.Range(initRotation.x - maxEffect / 2, initRotation.x + maxEffect / 2),
            y = Random.Range(initRotation.y - maxEffect / 4, initRotation.y + maxEffect / 4),
            z = Random.Range(initRotation.z - maxEffect, initRotation.z + maxEffect)
        };
    }

    /// <summary>
    /// Progress rises by dt/time and runs to 1.1, so a 5-second move lasts about 5.5 seconds and
    /// the curves are sampled past 1 at the end. From the halfway point the waypoint is set to
    /// newLadderTargetPos - 3. Distance is default + default·curve(|0.5-i|)·3: a default of 30 and
    /// a curve value of 0.2 give 48.
    /// </summary>
    private IEnumerator TowerCinematicsThread(float time, Vector3 targetLook, Vector3 targetPosition, Quaternion targetRotation, Vector3 initPosition, Quaternion initRotation, Quaternion thisInitRotation)
    {
		wayPointCam = CharacterControl.Instance.currentPos;
        float defaultDistance = distance;
        float rate = 1f / time;
        float i = 0.0f;
        while (i < 1.1f)
        {
            i += rate * Time.deltaTime;
			if(i >= 0.5f)
			{
				wayPointCam = CharacterControl.Instance.newLadderTargetPos - 3;
			}
            distance = defaultDistance + ((defaultDistance * towerScenematicCurve.Evaluate(Mathf.Abs(0.5f - i))) * 3);
            walkCycleVector.position = Vector3.Lerp(initPosition, targetPosition, towerDistanceCurve.Evaluate(i));
            walkCycleVector.rotation = Quaternion.Lerp(initRotation, targetRotation, towerDistanceCurve.Evaluate(i));
            walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);

            camPosVector.localPosition = Vector3.Lerp(camPosVector.localPosition, new Vector3(0f, 0f, distance), Time.deltaTime);

            // The position factor is the curve value itself, not scaled by deltaTime, so as the
            // curve nears 1 the camera locks onto camPosVector.
            thisTransform.position = Vector3.Lerp(thisTransform.position, camPosVector.position, towerDistanceCurve.Evaluate(i));
            thisTransform.rotation = Quaternion.Lerp(thisInitRotation, Quaternion.LookRotation(targetLook - thisTransform.position), towerDistanceCurve.Evaluate(i));
            yield return 0;
        }
        
        EndTowerCinematicsThread(defaultDistance);
        yield return 0;
    }

    /// <summary>
    /// Moves the pivot from stair from to stair to over time seconds. time must be positive for i
    /// to reach 1. The target is the point height·2 up in the to waypoint's local frame, and all
    /// blends run from poses captured once before the loop.
    /// </summary>
    public IEnumerator MoveFromToStairs(int from,int to, bool isSnakeEffect, float time)
    {
        float rate = 1f / time;
        float i = 0f;
        SetDefaultValuesForMoveFromToStairs(from);

        //initializing target and initial for different movements
        Vector3 wayPointOfPlayer = GameManager.Instance.currentPlayer.wayPoints[to].middlePoint.TransformPoint(0, height * 2, 0);
        Vector3 targetPos = new Vector3(walkCycleVector.position.x, wayPointOfPlayer.y, walkCycleVector.position.z);
        Quaternion targetRot = Quaternion.LookRotation(wayPointOfPlayer - walkCycleVector.position);
        Vector3 initPos = new Vector3(walkCycleVector.position.x, walkCycleVector.position.y, walkCycleVector.position.z);
        Quaternion initRot = new Quaternion(walkCycleVector.rotation.x, walkCycleVector.rotation.y, walkCycleVector.rotation.z, walkCycleVector.rotation.w);
        Quaternion thisTrans = new Quaternion(thisTransform.rotation.x, thisTransform.rotation.y, thisTransform.rotation.z, thisTransform.rotation.w);
        while (i < 1f)
        {
            i += Time.deltaTime * rate;

            walkCycleVector.position = Vector3.Lerp(initPos, targetPos, towerDistanceCurve.Evaluate(i));
            walkCycleVector.rotation = Quaternion.Lerp(initRot, targetRot, walkCycleMovementCurve.Evaluate(i));
            walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);
            camPosVector.localPosition = Vector3.Lerp(camPosVector.localPosition, new Vector3(0f, 0f, distance), Time.deltaTime);
            // Doubling the curve makes the camera reach camPosVector by the time the curve hits
            // 0.5. Lerp clamps any larger factor to 1.
            thisTransform.position = Vector3.Lerp(thisTransform.position, camPosVector.position, walkCycleMovementCurve.Evaluate(i) * 2);
            thisTransform.rotation = Quaternion.Lerp(thisTrans, Quaternion.LookRotation(wayPointOfPlayer - thisTransform.position), walkCycleMovementCurve.Evaluate(i));
            yield return 0;
        }
    }

    /// <summary>
    /// Stair 0 means the player's position. Any other stair uses a point 2 units up in its
    /// waypoint's frame. The pivot moves to that height and faces it with yaw only, and the camera
    /// is pointed straight at the player.
    /// </summary>
    private void SetDefaultValuesForMoveFromToStairs(int from)
    {
        //initializing default stairpoints
        Vector3 defaultStairPos = from == 0 ? targetBoy.position : GameManager.Instance.currentPlayer.wayPoints[from].middlePoint.TransformPoint(0, 2 , 0);

        //setting local positions to default reference stuff
        walkCycleVector.position = new Vector3(walkCycleVector.position.x, defaultStairPos.y, walkCycleVector.position.z);
        walkCycleVector.rotation = Quaternion.LookRotation((defaultStairPos - walkCycleVector.position).normalized);
        walkCycleVector.eulerAngles = new Vector3(0, walkCycleVector.eulerAngles.y, 0);
        thisTransform.rotation = Quaternion.LookRotation((targetBoy.position - thisTransform.position).normalized);
    }

    /// <summary>
    /// Amplitude falls linearly from shakeThresh to 0 over time seconds. Each frame the camera
    /// eases toward a random pose around the one captured at the start, and that exact pose is
    /// restored at the end.
    /// </summary>
    private IEnumerator ShakeCamera(float shakeThresh, float time)
    {
        float rate = 1f / time;
        float i = 1f;
        Vector3 initRotation = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, thisTransform.eulerAngles.z);
        Vector3 initPosition = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z);

        while(i > 0f)
        {
            i -= rate * Time.deltaTime;
            float maxEffect = i * shakeThresh;
            thisTransform.position = Vector3.Lerp(thisTransform.position, GetRandomPositionForShakeCamera(initPosition, maxEffect), Time.deltaTime * 10f);
            thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.Euler(GetRandomRotationForShakeCamera(initRotation, maxEffect)), Time.deltaTime * 10f);

            yield return 0;
        }
        thisTransform.eulerAngles = initRotation;
        thisTransform.position = initPosition;
        yield return 0;
    }

	/// <summary>
	/// One call in ten plays a rumble and then waits 3 to 7 whole seconds, because the integer
	/// Range excludes 8.
	/// </summary>
	private IEnumerator PlayThunderRumble()
	{
		if (Random.Range (0, 10) == 0) {
			SoundManager.soundInstance.PlayThunderRumble (lightningStrike.transform);
			yield return new WaitForSeconds(Random.Range(3,8));
		}
		yield return 0;
	}

	/// <summary>
	/// Each pass may strike, then runs four independent one-in-three extra frames. Each extra frame
	/// adds its own deltaTime to progress and may play a sound. Because progress grows by deltaTime
	/// for every frame waited, the whole run lasts about time seconds.
	/// </summary>
	private IEnumerator PlayThungerBoltEffects(float time, Vector3 position)
	{
		float rate = 1 / time;
		float i = 0f;
		while(i < 1)
		{
			PlayThunderBoltStrikeWhenOpen (position);
			i += rate * Time.deltaTime;
			if (Random.Range (0, 3) == 0) {
        		yield return new WaitForEndOfFrame();
				i += rate * Time.deltaTime;
				if(Random.Range(0, 5) == 0){
      			 	SoundManager.soundInstance.PlayThunderRumble (lightningStrike.transform);
				}
			}
			if (Random.Range (0, 3) == 0) {
	        	yield return new WaitForEndOfFrame();
				i += rate * Time.deltaTime;
				if (Random.Range (0, 10) == 0) {
					SoundManager.soundInstance.PlayThunderBoltStrike (lightningStrike.transform);
				}
			}
			if (Random.Range (0, 3) == 0) {
	        	yield return new WaitForEndOfFrame();
				i += rate * Time.deltaTime;
				SoundManager.soundInstance.PlayThunderRumble (lightningStrike.transform);
			}
			if (Random.Range (0, 3) == 0) {
	        	yield return new WaitForEndOfFrame();
				i += rate * Time.deltaTime;
				if (Random.Range (0, 10) == 0) {
        			SoundManager.soundInstance.PlayThunderRumble (lightningStrike.transform);
				}
			}
			yield return 0;
			// The flash is cleared after every pass, so each strike stays visible for only one to
			// five frames.
			lightningStrike.gameObject.SetActive(false);
			thunderEffectsOverlay.intensity = 0;
			thunderEffectsOverlay.enabled = false;
		}
	}

	/// <summary>
	/// In DiceMode the strike height is -115, otherwise it is 0, and the offset is used directly as
	/// a world position. Outside UIMode it plays the rumble and flash sequence and then waits 3 to
	/// 19 seconds. It then starts a new copy of itself with a fresh 0.2 to 1 second duration, so in
	/// UIMode the check repeats every frame.
	/// </summary>
	private IEnumerator ThunderBoltEffects(float time)
	{
		Vector3 position = GetPosition ();
		if (GameManager.Instance.gameState == GameStatus.DiceMode) {
			position.y = -115 ;
		} else {
			position.y = 0;
		}
		if(GameManager.Instance.gameState != GameStatus.UIMode)
		{
			yield return StartCoroutine(PlayThunderRumble());
			yield return StartCoroutine (PlayThungerBoltEffects (time, position));
			lightningStrike.gameObject.SetActive (false);
				
			if (Random.Range (0, 10) == 0) {
				SoundManager.soundInstance.PlayThunderRumble (lightningStrike.transform);
			}
			yield return new WaitForSeconds (Random.Range (3, 20));
		}
		yield return 0;
		StartCoroutine("ThunderBoltEffects", Random.Range (0.2f, 1f));
	}
}
