/*
 * Spins the object by speed times axis degrees on every OnGUI call.
 */
using UnityEngine;

public class RotateOnLoad : MonoBehaviour
{
    public float speed;
    public Vector3 axis;

    void OnGUI()
    {     
            transform.Rotate(speed * axis);
    }
}
