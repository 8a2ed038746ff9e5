/*
 * Holds a ladder's open flag, which other code reads through the static Instance; each Awake
 * overwrites Instance with the latest copy.
 */
using UnityEngine;

public class LadderAnimationControl : MonoBehaviour
{
    public static LadderAnimationControl Instance;

    public bool isOpen;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnLadderOpen()
    {
        isOpen = true;
    }

    public void OnLadderClose()
    {
        isOpen = false;
    }

    public void PlayLadderSound()
    {
    }

}
