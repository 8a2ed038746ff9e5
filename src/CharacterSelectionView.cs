/*
 * Records the chosen character in DataManagaer.Instance.currentCharacter (0 for the boy, 1 for the
 * girl) and swings spotLight toward it with a coroutine tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterSelectionView : MonoBehaviour 
{
    public Transform spotLight;
    public GameObject [] characters;
	void Start () 
    {
	    
	}
	void OnEnable () 
    {

    }
	void Update () 
    {
	}

    public void OnSelectGirlCharacter()
    {
        StartCoroutine(RotateAnObject(spotLight, new Vector3(0, -45, 0), 0.5f));
        DataManagaer.Instance.currentCharacter = 1;
    }

    public void OnSelectBoyCharacter()
    {
        // 405 is 45 plus a full turn. Starting from the girl's angle, which reads back as 315, the
        // tween passes through 360 for a 90 degree swing instead of sweeping back 270.
        StartCoroutine(RotateAnObject(spotLight, new Vector3(0, 405, 0), 0.5f));
        DataManagaer.Instance.currentCharacter = 0;
    }

    public void OnBack()
    {
        gameObject.SetActive(false);
    }

    IEnumerator RotateAnObject(Transform objectToMove, Vector3 targetRotation, float time = 0.5f)
    {
        float i = 0.0f;
        Vector3 startRotation = objectToMove.eulerAngles;
        // eulerAngles reads back in the range 0 to 360. With x and z unchanged, 315 to 405 and 45
        // to -45 are both a distance of 90 and animate. A larger gap sets i to 1, so the loop
        // never runs and the rotation is left as it was.
        if(Vector3.Distance(startRotation, targetRotation)> 90)
        {
            i = 1;
        }
        while (i < 1)
        {
            i += Time.deltaTime / time;
           objectToMove.eulerAngles = Vector3.Lerp(startRotation, targetRotation,i);
            yield return 0;
        }
    }
}
