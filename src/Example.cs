/*
 * Empty MonoBehaviour with an explicit parameterless constructor and nothing else.
 */
using UnityEngine;

public class Example : MonoBehaviour
{
    public Example()
    {

    }
}
