/*
 * Empty component; its Start and Update hooks do nothing.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
    }
}
