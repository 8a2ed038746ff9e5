/*
 * Plays a full-screen overlay transition. The panel's alpha, a logo, a ring of radial sprites and
 * a particle burst ramp up together, game objects are swapped behind the opaque overlay, and then
 * everything ramps back down. Each public entry point first activates the overlay's own
 * GameObject, because Unity cannot start a coroutine on an inactive object, and then hands the
 * work to one coroutine. FadePanel chains the AnimateObjects and PerformEndAnimations ramps, with
 * the object swap and the caller's action lists between them. FadeInInTime and FadeOutInTime each
 * inline one half. Every ramp advances with scaled Time.deltaTime, so it stalls while timeScale is
 * 0.
 */
using UnityEngine;
using System.Collections;
using System;

public class AlphaView : Singleton<AlphaView>
{
    /// <summary>
    /// Its alpha is set directly to the ramp progress each frame, so the overlay is opaque when a
    /// ramp-in ends.
    /// </summary>
    public UIPanel alphaPanel;
    public UISprite logoSprite;
    /// <summary>
    /// Sampled with the ramp progress to give the logo's height and depth scale and the size of the
    /// radial sprites.
    /// </summary>
    public AnimationCurve animCurve;
    public ParticleSystem particles;
    public Transform radialSprites;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Runs the full in-and-out sequence. With time 1, each ramp lasts half a second, so the swap
    /// happens at 0.5 s and, with waitTime 0, the overlay is gone after about 1 s.
    /// </summary>
    public void DoFadeInOutInTime(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] midActions, Action[] endActions, float time, float waitTime)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StartCoroutine(FadePanel(activateObjects, deactivateObjects, startActions, midActions, endActions, time, waitTime));
    }

    /// <summary>
    /// Ramps the overlay in and leaves it showing; FadeOut is the matching call that hides it.
    /// </summary>
    public void FadeIn(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] endActions, float time)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StartCoroutine(FadeInInTime(activateObjects, deactivateObjects, startActions, endActions, time));
    }

    /// <summary>
    /// Ramps the overlay out, swaps objects, runs the end actions and then deactivates the overlay.
    /// </summary>
    public void FadeOut(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] endActions, float time)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StartCoroutine(FadeOutInTime(activateObjects, deactivateObjects, startActions, endActions, time));
    }

    /// <summary>
    /// These helpers skip a null array, but a null element inside an array throws.
    /// </summary>
    void PerformStartActions(Action[] startActions)
    {
        if (startActions != null)
        {
            for (int i = 0; i < startActions.Length; i++)
            {
                startActions[i]();
            }
        }
    }

    void ActivateNeededObjects(GameObject[] activateObjects)
    {
        if (activateObjects != null)
        {
            for (int i = 0; i < activateObjects.Length; i++)
            {
                activateObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// This runs after ActivateNeededObjects, so an object listed in both arrays ends up inactive.
    /// </summary>
    void DeactivateAllObjects(GameObject[] deactivateObjects)
    {
        if (deactivateObjects != null)
        {
            for (int i = 0; i < deactivateObjects.Length; i++)
            {
                deactivateObjects[i].SetActive(false);
            }
        }
    }

    void PerformMidActions(Action[] midActions)
    {
        if (midActions != null)
        {
            for (int i = 0; i < midActions.Length; i++)
            {
                midActions[i]();
            }
        }
    }

    void PerformEndAction(Action[] endActions)
    {
        if (endActions != null)
        {
            for (int i = 0; i < endActions.Length; i++)
            {
                endActions[i]();
            }
        }
    }

    /// <summary>
    /// Progress climbs from 0 at twice the rate 1/time, so it takes time/2 seconds. The last frame
    /// can overshoot 1.
    /// </summary>
    IEnumerator AnimateObjects(float time)
    {
        AudioSource audioSource = null;
        float rate = 1 / time;
        float i = 0;

        while (i < 1)
        {
            i += rate * Time.deltaTime * 2;

            // Particles start once a tenth of the ramp has passed.
            if (particles.isStopped && i > 0.1f)
            {
                particles.Play();
            }

            float crv = animCurve.Evaluate(i);
            alphaPanel.alpha = i;
            // Each frame adds i/2 to the logo's current width and clamps it to 0.5–1. Starting
            // from the 0.5 set in FadePanel, the width reaches full within a few frames while the
            // height follows the curve.
            logoSprite.transform.localScale = new Vector3(Mathf.Clamp(logoSprite.transform.localScale.x + i / 2, 0.5f, 1), crv, crv);
            radialSprites.transform.localScale = new Vector3(crv * 10, crv * 10, 0);
            // Emission doubles with progress and caps at 60, which it reaches at progress 0.5.
            particles.emissionRate = Mathf.Clamp((i) * 120, 0, 60);

            if (audioSource)
            {
                audioSource.pitch = i * 4;
                audioSource.volume = i;
            }

            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// Mirror of AnimateObjects: progress falls from 1 to 0 in time/2 seconds. The curve is sampled
    /// before the decrement, so each frame uses the previous value, and emission falls linearly
    /// from 60.
    /// </summary>
    IEnumerator PerformEndAnimations(float time)
    {
        float i = 1;
        float rate = 1 / time;

        AudioSource audioSource = null;

        while (i > 0)
        {
            float crv = animCurve.Evaluate(i);
            i -= rate * Time.deltaTime * 2;
            alphaPanel.alpha = i;
            logoSprite.transform.localScale = new Vector3(Mathf.Clamp(logoSprite.transform.localScale.x + i / 2, 0.5f, 1), crv, crv);
            radialSprites.transform.localScale = new Vector3(crv * 10, crv * 10, 0);
            particles.emissionRate = i * 60;

            if (audioSource)
            {
                audioSource.pitch = i * 4;
                audioSource.volume = i;
            }

            yield return 0;
        }
        // Ends the rumble sound once the overlay has faded; FadeOutInTime does not do this.
        AudioController.Stop("FadeRumble");

        yield return 0;
    }


    /// <summary>
    /// Collapses the logo and shrinks the radial sprites before the start actions run, so the ramp
    /// grows them from that size.
    /// </summary>
    IEnumerator FadePanel(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] midActions, Action[] endActions, float time, float waitTime)
    {
        logoSprite.transform.localScale = new Vector3(0.5f, 0, 0);
        radialSprites.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        PerformStartActions(startActions);

        // Yielding a nested coroutine waits for it to finish, so the swap below happens only once
        // the overlay is opaque.
        yield return StartCoroutine(AnimateObjects(time));

        ActivateNeededObjects(activateObjects);
        DeactivateAllObjects(deactivateObjects);

        yield return new WaitForSeconds(waitTime);

        // Stopping here lets the existing particles die out during the ramp-out instead of
        // emitting new ones.
        particles.Stop();

        PerformMidActions(midActions);

        yield return StartCoroutine(PerformEndAnimations(time));

        PerformEndAction(endActions);
        // The overlay hides itself, which also ends any coroutine still running on it.
        gameObject.SetActive(false);
        yield return 0;
    }

    /// <summary>
    /// Inline ramp-in without the radial-sprite reset; it leaves the overlay showing when done.
    /// </summary>
    IEnumerator FadeInInTime(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] endActions, float time)
    {
        float rate = 1 / time;
        float i = 0;

        logoSprite.transform.localScale = new Vector3(0.5f, 0, 0);

        if (startActions != null)
        {
            for (int j = 0; j < startActions.Length; j++)
            {
                startActions[j]();
            }
        }

        while (i < 1)
        {
            i += rate * Time.deltaTime * 2;

            if (particles.isStopped && i > 0.1f)
            {
                particles.Play();
            }

            float crv = animCurve.Evaluate(i);
            alphaPanel.alpha = i;
            logoSprite.transform.localScale = new Vector3(Mathf.Clamp(logoSprite.transform.localScale.x + i / 2, 0.5f, 1), crv, crv);
            radialSprites.transform.localScale = new Vector3(crv * 10, crv * 10, 0);
            particles.emissionRate = Mathf.Clamp((i) * 120, 0, 60);
            yield return 0;
        }

        if (activateObjects != null)
        {
            for (int j = 0; j < activateObjects.Length; j++)
            {
                activateObjects[j].SetActive(true);
            }
            // When there are objects to activate, deactivation and the end actions wait one more
            // frame.
            yield return 0;
        }

        if (deactivateObjects != null)
        {
            for (int j = 0; j < deactivateObjects.Length; j++)
            {
                deactivateObjects[j].SetActive(false);
            }
        }

        if (endActions != null)
        {
            for (int j = 0; j < endActions.Length; j++)
            {
                endActions[j]();
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Stops emission and waits 0.2 s of scaled time so the particles thin out before the ramp-out.
    /// </summary>
    IEnumerator FadeOutInTime(GameObject[] activateObjects, GameObject[] deactivateObjects, Action[] startActions, Action[] endActions, float time)
    {
        particles.Stop();

        yield return new WaitForSeconds(0.2f);

        float rate = 1 / time;
        float i = 1;

        // The logo's width returns to full on the first frame, because progress starts near 1.
        logoSprite.transform.localScale = new Vector3(0.5f, 0, 0);

        if (startActions != null)
        {
            for (int j = 0; j < startActions.Length; j++)
            {
                startActions[j]();
            }
        }

        while (i > 0)
        {

            float crv = animCurve.Evaluate(i);
            i -= rate * Time.deltaTime * 2;
            alphaPanel.alpha = i;

            logoSprite.transform.localScale = new Vector3(Mathf.Clamp(logoSprite.transform.localScale.x + i / 2, 0.5f, 1), crv, crv);
            radialSprites.transform.localScale = new Vector3(crv * 10, crv * 10, 0);
            particles.emissionRate = i * 60;
            yield return 0;
        }

        if (activateObjects != null)
        {
            for (int j = 0; j < activateObjects.Length; j++)
            {
                activateObjects[j].SetActive(true);
            }
        }

        if (deactivateObjects != null)
        {
            for (int j = 0; j < deactivateObjects.Length; j++)
            {
                deactivateObjects[j].SetActive(false);
            }
        }

        if (endActions != null)
        {
            for (int j = 0; j < endActions.Length; j++)
            {
                endActions[j]();
            }
        }

        // Unlike FadeIn, this half leaves the overlay inactive.
        gameObject.SetActive(false);
        yield return 0;
    }

}
