/*
 * Shows an animated score popup on request. DoFadeInOutInTime activates this object, records
 * whether the effect is a dice one and starts FadePanel. FadePanel fills the labels and computes
 * the label's start pose from the target's on-screen position, runs the start actions, fades the
 * panel in while moving the label to the centre, runs an alphaView fade in, wait and fade out,
 * toggles the given objects, runs the middle actions, then fades the panel out, runs the end
 * actions and deactivates itself. The init fields are written by InitVars and
 * SetInitialSettingsForFadePanel before MaintainValues reads them each frame.
 */
using UnityEngine;
using System.Collections;

public class ScoreEffectsVisualizations : MonoBehaviour
{
    public FrostEffect cameraEffects;
    public UIPanel thisPanel;
    public UILabel diceCountLabel;
    public UILabel playerNameLabel;
    public Camera diceViewCamera;
    public Camera thisUiCamera;

    public AnimationCurve animCurve;
    public AnimationCurve lightningAnimCurve;

    Vector3 initrotation;
    Vector3 initScale;
    Vector3 initPosition;

    bool isDiceEffect = true;

    void Start()
    {
    }

    void OnEnable()
    {

    }

    public void DoFadeInOutInTime(GameObject[] activateObjects,GameObject[] deactivateObjects,
 System.Action[] startActions, System.Action[] midActions, System.Action[] endActions, Transform target,int diceCount, bool isDice, float time, float waitTime)
    {
        // A coroutine cannot be started on an inactive GameObject, so it is activated first.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        isDiceEffect = isDice;

        StartCoroutine(FadePanel(activateObjects, deactivateObjects, startActions, midActions, endActions, target, diceCount, time, waitTime));
    }

    void InitVars(Transform target)
    {
        // With int arguments Range returns a whole number from 180 to 599, used on all three axes
        // for a dice target.
        float rndValue = UnityEngine.Random.Range(180, 600);
        if (target.CompareTag("Dice"))
        {
            initrotation = new Vector3(rndValue, rndValue, rndValue);
        }
        else
        {
            initrotation = target.eulerAngles;
        }
        initScale = new Vector3(0.05f, 0.05f, 0.1f);
    }

    void MaintainValues(float i)
    {
        float scaleAndPositionCurveValue;

        if (isDiceEffect)
        {
            scaleAndPositionCurveValue = animCurve.Evaluate(i);
        }
        else
        {
            scaleAndPositionCurveValue = lightningAnimCurve.Evaluate(i);
        }

        // Rotation always reads animCurve, at 1.2 times the progress, so it runs ahead of scale
        // and position: at i = 0.5 it samples the curve at 0.6.
        diceCountLabel.transform.eulerAngles = Vector3.Lerp(initrotation, Vector3.zero, animCurve.Evaluate(i * 1.2f));
        diceCountLabel.transform.localScale = Vector3.Lerp(initScale, Vector3.one, scaleAndPositionCurveValue);
        // The label slides from the target's projected point toward the world origin of the UI
        // camera's space.
        diceCountLabel.transform.position = Vector3.Lerp(initPosition, Vector3.zero, scaleAndPositionCurveValue);

    }

    void SetInitialSettingsForFadePanel(Transform target,int diceCount)
    {
        SoundManager.soundInstance.PlayScoreRumble();

        thisPanel.gameObject.SetActive(true);
        diceCountLabel.text = string.Empty + diceCount;
        playerNameLabel.text = GameManager.Instance.currentPlayer.playerTag + " : " + GameManager.Instance.currentPlayer.currentStairPosition;
        InitVars(target);
        // The target is projected to screen pixels by the dice view camera, then mapped back at
        // depth 0 by the UI camera, so the label starts over the target.
        initPosition = GameManager.Instance.diceViewCamera.WorldToScreenPoint(target.position);
        initPosition = thisUiCamera.ScreenToWorldPoint(new Vector3(initPosition.x, initPosition.y, 0.0f));
    }

    /// <summary>
    /// A null array is skipped; otherwise each action runs in array order. The activate,
    /// deactivate, middle and end helpers follow the same pattern.
    /// </summary>
    void PerformStartActions(System.Action[] startActions)
    {
        if (startActions != null)
        {
            for (int i = 0; i < startActions.Length; i++)
            {
                startActions[i]();
            }
        }
    }

    void ActiveNeededObjects(GameObject[] activateObjects)
    {
        if (activateObjects != null)
        {
            for (int i = 0; i < activateObjects.Length; i++)
            {
                activateObjects[i].SetActive(true);
            }
        }
    }

    void DeactiveAllObjects(GameObject[] deactivateObjects)
    {
        if (deactivateObjects != null)
        {
            for (int i = 0; i < deactivateObjects.Length; i++)
            {
                deactivateObjects[i].SetActive(false);
            }
        }
    }

    void PerformMiddleActions(System.Action[] midActions)
    {
        if (midActions != null)
        {
            for (int i = 0; i < midActions.Length; i++)
            {
                midActions[i]();
            }
        }
    }

    void PerformEndActions(System.Action[] endActions)
    {
        if (endActions != null)
        {
            for (int i = 0; i < endActions.Length; i++)
            {
                endActions[i]();
            }
        }
    }

    IEnumerator ShakeCamera(float time)
    {
        bool isShaking = false;
        float rate = 1 / time;
        float i = 0.0f;
        while (i < 1.0f)
        {
            // The factor 2 makes the fade-in take about half of time: with time 2, i reaches 1
            // after about one second.
            i += rate * Time.deltaTime * 2f;

            thisPanel.alpha = i;

            // The shake fires once, on the first frame past 0.65, and only for dice effects.
            if (i > 0.65f && !isShaking && isDiceEffect)
            {
                CameraScenematic.instance.ShakeCameraFor(2f, 0.8f);
                isShaking = true;
            }

            MaintainValues(i);
            yield return 0;
        }
        yield return 0;
    }


    IEnumerator PerformEndAnimation(float time, System.Action[] endActions)
    {
        float i = 1.0f;
        float rate = 1 / time;
        while (i > 0.0f)
        {
            // The factor 3 makes the fade-out take about a third of time.
            i -= rate * Time.deltaTime * 3f;
            thisPanel.alpha = i;

            yield return 0;
        }

        // End actions run while this object is still active, before it and the panel are switched
        // off.
        PerformEndActions(endActions);

        gameObject.SetActive(false);
        thisPanel.gameObject.SetActive(false);
        yield return 0;
    }

    IEnumerator FadePanel(GameObject[] activateObjects, GameObject[] deactivateObjects,
        System.Action[] startActions, System.Action[] midActions, System.Action[] endActions, Transform target, int diceCount, float time, float waitTime)
    {
        SetInitialSettingsForFadePanel(target, diceCount);

        PerformStartActions(startActions);

        yield return StartCoroutine(ShakeCamera(time));

        // The alpha view fades in, stays for waitTime, then fades out, each fade also given
        // waitTime.
        UIManager.Instance.alphaView.FadeIn(null, null, null, null,waitTime);

        yield return new WaitForSeconds(waitTime);

        UIManager.Instance.alphaView.FadeOut(null,null,null,null,waitTime);

        // Objects are toggled and middle actions run only after the alpha view has begun fading
        // out.
        ActiveNeededObjects(activateObjects);

        DeactiveAllObjects(deactivateObjects);

        PerformMiddleActions(midActions);

        yield return StartCoroutine(PerformEndAnimation(time, endActions));
    }
}
