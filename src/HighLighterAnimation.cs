/*
 * Pulses this Image's alpha from initialAlpha to toAlpha along the curve, keeping its color and
 * restarting every animationTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class HighLighterAnimation : MonoBehaviour
{

    public Image hightLightImage;
    public AnimationCurve animationCurve;
    public float animationTime;
    public float initialAlpha = 0.2f;
    public float toAlpha = 1.0f;
    float animationValue;
    float rate;
    
    void Awake()
    {
        hightLightImage = GetComponent<Image>();
        // Computed once in Awake, so changing animationTime later has no effect.
        rate = 1f / animationTime;
    }
    void Update()
    {
        animationValue += Time.deltaTime * rate;
        hightLightImage.color = new Color(hightLightImage.color.r , hightLightImage.color.g, hightLightImage.color.b, Mathf.Lerp(initialAlpha, toAlpha, animationCurve.Evaluate(animationValue)));
        if (animationValue > 1)
            animationValue = 0;            
    }
}
