/*
 * Movement layer between PlayerAnimator and PlayerControl. It holds the stair waypoint list and
 * the player's stair indices, snaps or turns the player toward stair slots, walks the stairs with
 * the CharacterController, and plays the arc that drops a player onto snlTargetPosition.
 * InititalizeWayPoints must run before any positioning call, and the subclass must set
 * thisTransform, thisCharacterController and playerId. The walk only steers and moves forward each
 * frame. It ends when currentStairPosition, which this class never changes, reaches the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovements : PlayerAnimator
{
        public float walkSpeed;
        public AnimationCurve jumpCurve;
        public AnimationCurve throwCurve;
        /// <summary>
        /// Index k above 0 holds child k-1 of the stair parent, and index 0 repeats child 0, giving
        /// 101 entries.
        /// </summary>
        internal List<StairConfig> wayPoints;
        internal int currentStairPosition = 0;
        internal int targetStairPosition;
        /// <summary>
        /// Destination stair of a snake or ladder, or zero or less when there is none.
        /// PlayerControl sets it.
        /// </summary>
        internal int snlTargetPosition;
        internal int oldTarget = 0;
        internal CharacterController thisCharacterController;
        internal int playerId;
    

    public void InititalizeWayPoints(Transform stairParent)
    {
        // Child 0 is added twice so that list indices run one ahead of child indices: wayPoints[1]
        // is child 0 and wayPoints[100] is child 99. The parent needs at least 100 children, or
        // GetChild throws.
        wayPoints = new List<StairConfig>();
        wayPoints.Add(stairParent.GetChild(0).GetComponent<StairConfig>());

        for (int i = 0; i < 100; i++)
        {
            wayPoints.Add(stairParent.GetChild(i).GetComponent<StairConfig>());
        }
    }

    public void SetPosition(int stairPos,float height)
    {        
        // Places the player in its own slot, height units above it along the slot's up axis, then
        // faces the next stair.
        thisTransform.position = wayPoints[stairPos].differentStairPosParent[playerId].TransformPoint(0f,height,0f);
        SetLook(stairPos+1);
    }

    public void SetPositionAtTarget(float height)
    {
        thisTransform.position = wayPoints[snlTargetPosition].differentStairPosParent[playerId].TransformPoint(0f, height, 0f);
        SetLook(snlTargetPosition+1);
    }

    public void SetLook(int point)
    {
        // Clamped to 1..100, the range of valid facing targets. For example, SetLook(101) from
        // stair 100 faces stair 100's slot.
        point = Mathf.Clamp(point, 1, 100);
        Vector3 targetDir = wayPoints[point].differentStairPosParent[playerId].position - thisTransform.position;
        Quaternion look = Quaternion.LookRotation(targetDir); // Get the look rotation
        thisTransform.rotation = look; // Set instantly
		// Keeps only the yaw so the body stays upright when the target stair is higher or lower.
		thisTransform.eulerAngles = new Vector3 (0,thisTransform.eulerAngles.y,0);
    }

    public void SetSmoothLook(int point)
    {
        point = Mathf.Clamp(point,1,100);
        Vector3 targetDir = wayPoints[point].differentStairPosParent[playerId].position - thisTransform.position;
        Quaternion look = Quaternion.LookRotation(targetDir); // Get the look rotation

        // Lerping by deltaTime × walkSpeed eases part of the way each frame. Called every frame it
        // converges on the target, faster for a larger walkSpeed.
        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,look,Time.deltaTime*walkSpeed);
		thisTransform.eulerAngles = new Vector3 (0,thisTransform.eulerAngles.y,0);
    }


    public void SetSmoothLookAtMiddleStair(int point)
    {
        point = Mathf.Clamp(point, 1, 100);
        Vector3 targetDir = wayPoints[point].middlePoint.position - thisTransform.position;
        Quaternion look = Quaternion.LookRotation(targetDir); // Get the look rotation

        // Uses a fixed factor of 20 instead of walkSpeed, so this final turn is quicker than
        // normal steering.
        thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, look, Time.deltaTime * 20f);
		thisTransform.eulerAngles = new Vector3 (0,thisTransform.eulerAngles.y,0);
    }


    public void ThrowPlayerOuttaDoor(float time)
    {
        // The string form of StartCoroutine is used, so the coroutine can be stopped by name with
        // StopCoroutine("ThrowOuttaDoor").
        StartCoroutine("ThrowOuttaDoor", time);
    }
  


   public IEnumerator MovePlayer(int toStair)
	{
        // Decided once, before walking starts. It only chooses whether the last step aims at the
        // stair's middle point.
        bool isSnakeAtPosition = (SandLGenration.Instance.CheckForSnakePostion(toStair)>0?true:false);
        bool isPlayerStop = false;
        float speed = walkSpeed * Time.deltaTime;

        if (toStair != currentStairPosition)
        {
            ChangeAnimatorState(AnimatorState.walk);

            while (currentStairPosition < toStair)
            {
                
                // On the final stair the stop trigger fires once, guarded by isPlayerStop. The
                // player then turns toward the middle point if a snake waits there, otherwise
                // toward its own slot.
                if (toStair - currentStairPosition == 1)
                {
                    if (isPlayerStop == false)
                    {
                        isPlayerStop = IsPlayerStop();

                    }

                    if (isSnakeAtPosition)
                    {
                        SetSmoothLookAtMiddleStair(currentStairPosition + 1);
                    }
                    else
                    {
                        SetSmoothLook(currentStairPosition + 1);
                    }


                }
                else
                {
                    SetSmoothLook(currentStairPosition + 1);
                }
                speed = walkSpeed * Time.deltaTime;
                // Moves along the facing direction by walkSpeed × deltaTime, so walking speed does
                // not depend on frame rate.
                thisCharacterController.Move(thisTransform.forward * speed);
                yield return 0;
            }
            ChangeAnimatorState(AnimatorState.stopIdel);   
        }
        else
        {
            // Already on the target stair: no animation change, just one frame's yield.
            yield return 0;
        }

        
	}

    bool IsPlayerStop()
    {
        ChangeAnimatorState(AnimatorState.stop);
        return true;
    }

    public IEnumerator ThrowOuttaDoor(float time)
    {
        // rate drives i from 0 to 1 over time seconds. For example, time 2 gives rate 0.5 and
        // about 2 s of flight. A time of 0 makes rate infinite, and the loop ends after one frame.
        float rate = 1 / time;
		float i = 0;

        

        // Starts 8 units to the right of the destination stair's middle point and 4 units up, then
        // flies to this player's slot.
        Vector3 initPosition = wayPoints[snlTargetPosition].middlePoint.position + wayPoints[snlTargetPosition].middlePoint.right*8f+ Vector3.up*4f;
       
        Vector3 targetPosition = wayPoints[snlTargetPosition].differentStairPosParent[playerId].position;
        Debug.Log("Target Position : " + targetPosition);
		SetLook(snlTargetPosition);
       // Stores the model's local offset so the settle phase can restore it after the fall
       // animation moves it.
       Vector3 initLocalStayPoint = thisAnimator.transform.localPosition;

       ChangeAnimatorState(AnimatorState.fall);

        thisTransform.position = initPosition;
        
        while (i < 1)
		{

			i += rate * Time.deltaTime;

            // Horizontal progress follows throwCurve while height follows jumpCurve on its own,
            // which shapes the arc.
            Vector3 reachTarget = Vector3.Lerp(initPosition, targetPosition, throwCurve.Evaluate(i));
            reachTarget.y = Mathf.Lerp(initPosition.y, targetPosition.y, jumpCurve.Evaluate(i));

            thisTransform.position = reachTarget;

            // Runs every frame during the last 5%; the impact sound and the dust only in the frame
            // that enters it.
            if (i > 0.95f)
            {
                SetSmoothLook(snlTargetPosition + 1);
                if (i - rate * Time.deltaTime <= 0.95f)
                {
                    SoundManager.soundInstance.FallImpact();
                    climbController.PlayDust();
                }
            }

			yield return 0;
		}
	
        // The throw finishes only after the settle phase ends.
        yield return  StartCoroutine(SetPlayerToTargetPositionAfterThrowing(time,initLocalStayPoint));
    }

    IEnumerator SetPlayerToTargetPositionAfterThrowing(float time,Vector3 initLocalStayPoint)
    {
        // Waits 150 times the current frame time, about 2.5 s at 60 fps.
        yield return new WaitForSeconds(Time.deltaTime * 150f);

        float rate = 1 / time;
        float i = 0;

        while (i < 1)
        {
            // The doubled rate makes this turning phase last about half of time.
            i += rate * 2 * Time.deltaTime;

            SetSmoothLook(snlTargetPosition + 1);
            yield return 0;
        }

        // Restores the captured model offset and re-enables the CharacterController for the next
        // walk.
        thisAnimator.transform.localPosition = initLocalStayPoint;
         thisCharacterController.enabled = true; 

        yield return 0;
    }

	
}
