/*
 * Maps touch input onto the camera's input interface: one finger slides and two or more fingers
 * pinch. UserInteraction also records the first finger's start position when its touch begins,
 * giving GetSlideDirection a fresh baseline. GetSlideDirection then moves the baseline on every
 * call, so it returns movement since the last call.
 */
using UnityEngine;

public class MobileInputModule : IUSerInput
{
    internal Vector2 prevMousePosition;
    internal Vector3 targetFocusPoint;
    internal Vector2 startTouchLeft;
    internal Vector2 startTouchRight;
    internal float prevDistance = 0;


    public bool UserInteraction()
    {
        if (Input.touchCount > 0 || IsPinching())
        {
            MaintainTouchPhase();
            return true;
        }
        return false;
    }

    public bool IsPinching()
    {
        if (Input.touchCount > 1)
        {
            // The focus point comes from Input.mousePosition, and its z of 10 sets the depth at
            // which GetTargetZoomPosition projects it into the world.
            this.targetFocusPoint = Input.mousePosition;
            targetFocusPoint.z = 10.0f;
            return true;
        }
        return false;
    }

    public Vector3 GetSlideDirection()
    {
        Vector2 touchDelta = prevMousePosition - Input.touches[0].position;
        if (Input.touchCount > 0)
        {
            prevMousePosition = Input.touches[0].position;
        }
        return touchDelta;
    }

    public float GetPinchFactor()
    {
        // Returns the current finger distance: positive when it shrank since the last call,
        // negative when it grew, and 0 when unchanged. For example, 200 to 180 gives 180, and 180
        // to 220 gives -220.
        float distance = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
        if (prevDistance > (distance))
        {
            prevDistance = distance;
            return distance;
        } 
        else if (prevDistance < (distance))
        {
            prevDistance = distance;
            return -distance;
        }
        return 0;
    }

    public Vector3 GetTargetZoomPosition()
    {
        return Camera.main.ScreenToWorldPoint(targetFocusPoint);
        
    }

    public void MaintainTouchPhase()
    { 
        switch(Input.touches[0].phase)
        {
            case TouchPhase.Began:
                prevMousePosition = Input.touches[0].position;
                startTouchLeft = Input.touches[0].position;

                if (Input.touchCount > 1)
                    startTouchRight = Input.touches[1].position;
                break;
            case TouchPhase.Stationary:
                break;
            case TouchPhase.Canceled:
                break;
            case TouchPhase.Ended:
                break;
            case TouchPhase.Moved:
                break;
        }
    }
}
