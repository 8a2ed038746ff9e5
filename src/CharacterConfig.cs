/*
 * Holds one character's display name, its outfit objects and the index of the outfit currently
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;
public class CharacterConfig : MonoBehaviour 
{
    public string nameCharacter;
    public List<GameObject> clothes;
    public GameObject thisCharacter;
    public int characterIndex = 0;
    [HideInInspector]
    internal int currentCloth = 0;
    void Start()
    {
        ChangeCloth(0);
    }

    /// <summary>
    /// Hides every outfit, then shows one; an out-of-range index throws after all are hidden.
    /// </summary>
    public void ChangeCloth(int cloth)
    {   
        currentCloth = cloth;
        foreach(GameObject go in clothes) 
        {
            go.SetActive(false);
        }

        clothes[cloth].SetActive(true);
    }

    public string GetName()
    {
        return this.nameCharacter;
    }
}
