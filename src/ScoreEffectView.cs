/*
 * Pops a dice result onto the screen: the panel is activated, the number is written into its text,
 * and the panel grows from zero scale along an animation curve while a score sound plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreEffectView : MonoBehaviour {

    public Text diceCountText;
    public AnimationCurve animCurve;

    // Use this for initialization
    void Start ()
    {
	}
	
	void OnEnable()
    {
	}

    // Update is called once per frame
    void Update ()
    {
	
	}    

    public void ActivateThePanel(int number)
    {
        gameObject.SetActive(true);
        ShowDiceCount(number);
    }

    public void ShowDiceCount(int number)
    {
        transform.localScale = Vector3.zero;
        diceCountText.text = number.ToString();
        StartCoroutine(DiceCountAnimation(0.5f));
    }

    IEnumerator DiceCountAnimation(float time = 0.5f)
    {
        float i = 0.0f;
        var tempScale = transform.localScale;
        SoundManager.soundInstance.PlayScoreRumble();
        // Progress i rises by deltaTime/time, so with time 0.5 the loop lasts about half a second,
        // and the curve maps that progress onto scale.
        while (i < 1.0f)
        {
            i += Time.deltaTime / time;
            transform.localScale = Vector3.Lerp(tempScale, Vector3.one, animCurve.Evaluate(i));            
            yield return 0;
        }
    }
}
