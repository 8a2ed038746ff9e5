/*
 * Drives a fade image. PerformFaddingEffect enables it and raises black alpha from 0 to 1 along
 * the curve over animationTime, then hides it. FadeHalf stops any fade in progress and leaves the
 * image enabled at half-transparent black.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadderImage : MonoBehaviour
{
    #region Singleton
    public static FadderImage instance;
    #endregion
    Image faddingImage;
    public AnimationCurve animationCurve;

    void Awake()
    {
        faddingImage = transform.GetComponent<Image>();
        instance = this;
    }

    public void PerformFaddingEffect(float animationTime)
    {
        faddingImage.enabled = true;  
        StartCoroutine(FaddingAnimation(animationTime));
    }

    public void FadeHalf()
    {
        StopAllCoroutines();
        faddingImage.enabled = true;      
        faddingImage.color = new Color(0, 0, 0, 0.5f);
    }

    IEnumerator FaddingAnimation(float time)
    {
        float i = 0;
        float rate = 1 / time;

        while (i < 1)
        {
            i += rate * Time.deltaTime;
            faddingImage.color = new Color(0, 0, 0, Mathf.Lerp(0, 1, animationCurve.Evaluate(i)));
            yield return 0;
        }
        // Disabling the image at the end removes it at once rather than leaving it opaque.
        faddingImage.enabled = false;
    }

}
