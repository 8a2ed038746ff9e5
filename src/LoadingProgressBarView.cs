using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading progress bar view.
/// </summary>
public class LoadingProgressBarView : MonoBehaviour
{
    public GameObject[] loadingDots;
    public Slider sliderForLevelLoad;
    public Text tipForGame;

    void OnEnable()
    {
        // The dots coroutine restarts itself at the end, so it runs until the object is disabled,
        // which stops its coroutines.
        StartCoroutine( LoadingDotsAnimation() );
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Sets the tip for game text.
    /// </summary>
    /// <param name="tipText">Tip text.</param>
    public void SetTipForGameText( string tipText )
    {
        tipForGame.text = tipText;
    }
    /// <summary>
    /// Starts the loading.
    /// Here actionToPerform is Action. So that once loaded those required functions will be called.
    /// </summary>
    /// <param name="actionToPerform">Action to perform.</param>
    public void StartLoading( Action[] actionToPerform )
    {
        // Reset before filling so a reused panel starts empty.
        sliderForLevelLoad.value = 0;
        StartCoroutine( FillTheSlider( actionToPerform ) );
    }
    /// <summary>
    /// Loadings the dots animation.
    /// </summary>
    /// <returns>The dots animation.</returns>
    IEnumerator LoadingDotsAnimation()
    {
        for ( int i = 0 ; i < loadingDots.Length ; i++ )
        {
            loadingDots[i].SetActive( false );
        }
        yield return new WaitForSeconds( 0.5f );
        loadingDots[0].SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        loadingDots[1].SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        loadingDots[2].SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        // Restarts the cycle: all dots hidden, then one more shown each half second. Needs at
        // least three dots.
        StartCoroutine( LoadingDotsAnimation() );
    }
    /// <summary>
    /// Fills the slider.
    /// </summary>
    /// <returns>The the slider.</returns>
    /// <param name="actionToPerform">Action to perform.</param>
    IEnumerator FillTheSlider( Action[] actionToPerform )
    {
        // The slider clamps its value at its maximum, so the loop ends once the value reaches 1. A
        // maximum other than 1 would keep it running forever.
        while ( sliderForLevelLoad.value != 1 )
        {
            // Random speed from 0 to 10 per second, so the bar fills at an uneven pace.
            sliderForLevelLoad.value += Time.deltaTime * UnityEngine.Random.Range( 0.0f, 10.0f );
            yield return 0;
        }
        for ( int i = 0 ; i < actionToPerform.Length ; i++ )
        {
            // Callbacks run in array order only after the bar is full, before this panel hides
            // itself.
            actionToPerform[i]();
        }
        gameObject.SetActive( false );
    }
}
