/*
 * Plain data holder for a rotation, a displacement and a stair count.
 */
using UnityEngine;

public class StairDataTemplate : MonoBehaviour
{
    public Vector3 rotation;
    public Vector3 diplacement;
    public int noOfStairs;
}
