using UnityEngine;

public class RemoveChilds : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {

        // Detaching shifts the remaining children down, so each frame skips every other one: with
        // 4 children, the first and third original children go this frame and the rest on later
        // frames.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).parent = null;
        }
	}
}
