/*
 * Tracks a door's open state: opening sets the flag and plays a sound at its first child, while
 * closing also shakes the camera before clearing it.
 */
using UnityEngine;

public class DorrAnimationController : MonoBehaviour
{
    public bool isDoorOpen;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnDoorOpen()
    {
        this.isDoorOpen = true;
        SoundManager.soundInstance.DoorOpen(this.transform.GetChild(0));
    }
    public void DoorCameraShake()
    {
        CameraScenematic.instance.ShakeCameraFor(2.0f, .35f);
        SoundManager.soundInstance.DoorClose(this.transform.GetChild(0));
        this.isDoorOpen = false;
    }
}
