/*
 * Steps through a row of towers. currentTower stays between 0 and maxNumberOfTower-1, towerParent
 * slides to currentTower times avgDistanceForParentMove, and the arrow buttons are updated after
 * each step and on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerSelectionView : MonoBehaviour {

    public Transform towerParent;  
    public int avgDistanceForParentMove;
    public Button leftArrow;
    public Button rightArrow;

    private int currentTower = 0;
    private int maxNumberOfTower = 3;

    void OnEnable()
    {
        EnableDisableArrow();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnRightArrow()
    {
        if (currentTower < maxNumberOfTower - 1)
        {
            currentTower++;
        }
        // The move is issued even at the last tower, to the same position. For example, a distance
        // of 400 at tower 2 gives x 800.
        UIManager2.instance.MoveAnObject(towerParent, new Vector3(avgDistanceForParentMove * currentTower, 0.0f, 0.0f), Vector3.one);

        EnableDisableArrow();
    }

    public void OnLeftArrow()
    {
        if (currentTower > 0)
        {
            currentTower--;
        }
        UIManager2.instance.MoveAnObject(towerParent, new Vector3(avgDistanceForParentMove * currentTower, 0.0f, 0.0f), Vector3.one);

        EnableDisableArrow();
    }

    public void OnBack()
    {
        gameObject.SetActive(false);
    }

    void EnableDisableArrow()
    {
        // Only one branch runs per call: at either end only that end's arrow is set, and both
        // arrows are enabled only in between.
        if (currentTower == 0)
        {
            leftArrow.interactable = false;
        }

        else if(currentTower == maxNumberOfTower - 1)
        {
            rightArrow.interactable = false;
        }

         else
        {
            leftArrow.interactable = true;
            rightArrow.interactable = true;
        }
    }

}
