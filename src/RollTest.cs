/*
 * Eases the object toward target and spins it as if rolling, by an amount equal to the distance it
 * moved since the last frame.
 */
using UnityEngine;

public class RollTest : MonoBehaviour
{
    private Vector3 prevPos;
    private Vector3 displace;
    private float speed;
    public Transform target;
    void Start()
    {
        prevPos = transform.position;
    }
    void Update()
    {
        displace = transform.position - prevPos;
        speed = displace.magnitude;
        displace = displace.normalized;
        Vector3 axis = new Vector3(displace.x, displace.y * 2f, displace.z * 2f);
        // Swapping x and z with a sign flip turns motion along +x into the axis (0, 0, -1).
        axis = new Vector3(axis.z, axis.y, -axis.x);
        transform.RotateAroundLocal(axis, speed);
        prevPos = transform.position;
    }
    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 2);
    }
}
