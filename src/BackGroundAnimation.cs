/*
 * Loops this RectTransform's anchored position along the curve, from its Awake position toward an
 * offset of (-220, -125). The cycle restarts every animationTime seconds, and OnEnable recomputes
 * the rate and starts again from the beginning.
 */
using UnityEngine;

public class BackGroundAnimation : MonoBehaviour
{
    public RectTransform backgroundImageTransform;
    public AnimationCurve animationCurve;
    public float animationTime;

    float rate;
    float animationValue;
    Vector2 maxPositionChange;
    Vector2 inititalPosition;
    Vector2 fromPosition;

    void Awake()
    {
        // Replaces any Inspector-assigned value with this object's own RectTransform.
        backgroundImageTransform = GetComponent<RectTransform>();
        inititalPosition = backgroundImageTransform.anchoredPosition;
        maxPositionChange = new Vector2(-220, -125);
        
    }

    void OnEnable()
    {
        rate = 1f / animationTime;
        animationValue = 0;
    }

     void Update()
    {
        animationValue += Time.deltaTime * rate;
        backgroundImageTransform.anchoredPosition = Vector2.Lerp(inititalPosition, inititalPosition + maxPositionChange, animationCurve.Evaluate(animationValue));
        if (animationValue > 1)
            animationValue = 0;
    }
}
