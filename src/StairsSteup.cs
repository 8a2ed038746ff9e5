/*
 * At Start, clones Stair for i from 2 to 99 under parent, then numbers parent's children.
 */
using UnityEngine;
using System.Collections.Generic;

public class StairsSteup : MonoBehaviour {

    public GameObject Stair;
    public Transform parent;
    int tempIndex;

    // Use this for initialization
    void Start()
    {
        List<GameObject> stairList = new List<GameObject>(99);
        for (int i = 2; i <= 99; i++)
        {
			// Each clone rises 1.526 units and turns -10.59 degrees per i; i=2 gives 3.052 up,
			// -21.18 degrees.
			GameObject newStair = Instantiate(Stair, transform.position + new Vector3(0f, i * 1.525999f, 0f),
            Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 10.59f * i, transform.eulerAngles.z));
            newStair.name = "Stair" + i;
            stairList.Add(newStair);
            stairList[tempIndex].transform.parent = parent.transform;
            tempIndex = tempIndex + 1;
        }
        for (int i = 2; i <= 99; i++)
        {
            // Child i gets label i+1, e.g. child 2 shows 3, via its fifth child's first child.
            GameObject textObj = (parent.GetChild(i).GetChild(4).GetChild(0)).gameObject;
            textObj.GetComponent<TextMesh>().text = (i + 1).ToString();
        }

    }

	// Update is called once per frame
	void Update () {
	
	}
}
