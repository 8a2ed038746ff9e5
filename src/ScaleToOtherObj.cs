/*
 * Each frame, faces toScale and sets the local z scale to the distance between them.
 */
using UnityEngine;

public class ScaleToOtherObj : MonoBehaviour
{
    public Transform toScale;
    void Update()
    {
        transform.LookAt(toScale.position);
        float scaleZ = Vector3.Distance(transform.position, toScale.position);
        transform.localScale = new Vector3(1, 1, scaleZ);
    }
}
