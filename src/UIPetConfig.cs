/*
 * Holds the pet name that the selection screen shows for this pet.
 */
using UnityEngine;

public class UIPetConfig : MonoBehaviour {

    public string petName;
}
