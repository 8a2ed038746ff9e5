/*
 * Moves this object along the animation curve between startPoint and endPoint, repeating every
 * animationTime seconds. Both points are read every frame, so moving them shifts the path while it
 * runs.
 */
using UnityEngine;

public class CameraUIMotion : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    public AnimationCurve animationCurve;
    public float animationTime;

    Transform cameraTransform;
    float curveVariable;
    float rate;

    void Start()
    {
        cameraTransform = transform;
        rate = 1f / animationTime;
    }

    void Update()
    {
            transform.position = Vector3.Lerp(startPoint.position, endPoint.position, animationCurve.Evaluate(curveVariable));
            curveVariable += rate * Time.deltaTime;
            if (curveVariable > 1f)
            {
                curveVariable = 0;
            }
    }
}
