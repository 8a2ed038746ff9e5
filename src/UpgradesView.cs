/*
 * Handlers for the upgrades screen: each button opens another panel through UIManager2's
 * references. OnBack collapses this panel along one axis chosen at random, then deactivates it.
 */
using UnityEngine;

public class UpgradesView : MonoBehaviour {

    // Use this for initialization

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnSelectPlayer()
    {
        UIManager2.instance.characterSelectionPanel.gameObject.SetActive(true);
    }

    public void OnSelectDice()
    {
        UIManager2.instance.diceSelectionPanel.gameObject.SetActive(true);
    }

    public void OnSelectEnvironment()
    {
        UIManager2.instance.towerSelectionPanel.gameObject.SetActive(true);
    }

    public void OnBack()
    {
        UIManager2.instance.ScaleAnObject(transform, Random.Range(0, 2) == 0 ? new Vector3(1.0f, 0.0f, 1.0f) : new Vector3(0.0f, 1.0f, 1.0f), true);
    }

    public void OnShop()
    {
        UIManager2.instance.inAppPanel.gameObject.SetActive(true);
    }

}
