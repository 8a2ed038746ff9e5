/*
 * Lets the player step through a row of outfit objects, showing one at a time and sliding
 * clothParent so the chosen one is in view. The index lives in DataManagaer.Instance.currentCloth.
 * OnEnable reads it back, and each arrow press wraps it, moves the row and writes it again through
 * SetCharacterCloth.
 */
using UnityEngine;

public class CharacterClothChange : MonoBehaviour 
{

    public Transform clothParent;
    public float averageXPositionForMove;
    public int totalNumberOfClothes;
    public GameObject[] characterClothes;
    public int currentCloth;
    bool isCurrentlyMoving;
	void OnEnable () 
    {
        currentCloth = DataManagaer.Instance.currentCloth;
        SetCharacterCloth(currentCloth);
        // The row's x offset is the index times averageXPositionForMove. With a spacing of -2 and
        // outfit 3, the parent moves to x = -6 over 0.5 seconds.
        UIManager2.instance.MoveAnObject(clothParent, new Vector3(averageXPositionForMove * currentCloth, 0, 0), Vector3.one, 0.5f);
    }
    void Update() 
    {
    }
    public void OnRightArrow()
    {
        isCurrentlyMoving = true;
        currentCloth++;
        // The index wraps both ways: with 4 outfits, right from 3 gives 0, and left from 0 (below)
        // gives 3.
        if (currentCloth == totalNumberOfClothes)
        {
            currentCloth = 0;
        }
        UIManager2.instance.MoveAnObject(clothParent, new Vector3(averageXPositionForMove * currentCloth, 0, 0), Vector3.one, 0.5f);
        SetCharacterCloth(currentCloth);
    }
    public void OnLeftArrow()
    {
        isCurrentlyMoving = true;
        currentCloth--;
        if (currentCloth < 0)
        {
            currentCloth = totalNumberOfClothes-1;
        }
        UIManager2.instance.MoveAnObject(clothParent, new Vector3(averageXPositionForMove * currentCloth, 0, 0), Vector3.one, 0.5f);
        SetCharacterCloth(currentCloth);
    }

    void SetCharacterCloth(int currentClothIndex)
    {
        // All outfits are hidden before the chosen one is shown, so only one stays active. The
        // index must lie within characterClothes, and it is saved back to DataManagaer each time.
        for(int i =0;i< characterClothes.Length;i++)
        {
            characterClothes[i].SetActive(false);
        }
        DataManagaer.Instance.currentCloth = currentClothIndex;
        characterClothes[currentClothIndex].SetActive(true);
    }
}
