/*
 * Maps mouse input onto the camera's input interface: holding the left button counts as a slide
 * and the scroll wheel as a pinch. Slide deltas are measured against a stored mouse position.
 */
using UnityEngine;

public class EditorInputModule : IUSerInput
{
    internal Vector3 prevMousePosition;
    internal Vector3 targetFocusPoint;

    public bool UserInteraction()
    {
        if (Input.GetMouseButton(0) || IsPinching())
        {
            return true;
        }
        // With no interaction the baseline follows the cursor, so the first drag frame gives a
        // delta near zero.
        prevMousePosition = Input.mousePosition;
        return false;
    }

    public bool IsPinching()
    {
        if (Mathf.Abs(Input.GetAxis("Mouse ScrollWheel")) > 0.0f)
        {
            this.targetFocusPoint = Input.mousePosition;
            targetFocusPoint.z = 10.0f;
            return true;
        }
        
        return false;
    }

    public Vector3 GetSlideDirection()
    {
        // While the button stays down the baseline only moves on the press frame, so the delta
        // covers the whole drag: 30 px right of the press gives x = -30.
        Vector3 touchDelta = prevMousePosition - Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            prevMousePosition = Input.mousePosition;
        }

        return touchDelta;
    }

    public float GetPinchFactor()
    {
        return -Input.GetAxis("Mouse ScrollWheel");      
    }

    public Vector3 GetTargetZoomPosition()
    {
        return  Camera.main.ScreenToWorldPoint(targetFocusPoint);
    }
}
