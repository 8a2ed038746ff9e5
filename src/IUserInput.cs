/*
 * Input source the orbit camera polls each frame for slides and pinches.
 */
using UnityEngine;

public interface IUSerInput {

    bool UserInteraction();
    bool IsPinching();
    Vector3 GetSlideDirection();
    float GetPinchFactor();
    Vector3 GetTargetZoomPosition();
}
