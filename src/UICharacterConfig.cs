/*
 * Holds the name shown on selection and an ID, and enables the Animator after a random wait of 0
 * to 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class UICharacterConfig : MonoBehaviour
{
    public string characterName;
    public int characterID;

    void Start()
    {
        StartCoroutine(DelayedStart());
    }

    IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(Random.Range(0f, 0.5f));
        GetComponent<Animator>().enabled = true;
    }
}
