/*
 * Orbits this object around the game manager's winning position every frame. Once the game is
 * finished, it takes over the camera and eases it toward this object. Each left click then cycles
 * which crackersList decoration is shown. Reaching the win point darkens the ambient light, hides
 * the directional light and snaps the camera into place.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public static RotateAround rotateInstance;

    public Transform target;
    public GameObject camera;
    private GameObject crackers;
    public GameObject[] crackersList;
    public GameObject fixedAnimations;
    public GameObject directionalLight;
    public int decorationNo;

    private bool fireWorksStarted;
    Color ambientLight;

    void Start()
    {
        rotateInstance = this;
        this.ambientLight = RenderSettings.ambientLight;
        // Starts at -1 so the first click after finishing shows index 0.
        decorationNo = -1;
    }

    void Update()
    {
        RotateCamera();
        CheckForGameFinish();
    }
    void CheckForGameFinish()
    {
        if (GameManager.Instance.isFinished)
        {
            if (Input.GetMouseButtonDown(0))
            {
                decorationNo++;
                if (decorationNo >= crackersList.Length)
                {
                    decorationNo = 0;
                }
                    for (int i = 0; i < crackersList.Length; i++)
                        crackersList[i].SetActive(false);
                    crackersList[decorationNo].SetActive(true);
            }
            camera.GetComponent<CameraScenematic>().cameraMode = CameraScenematic.CameraMode.None;
            // Each frame closes 0.6 times deltaTime of the remaining gap, so the camera approaches
            // this object gradually until CameraForWinPosition snaps it there.
            camera.transform.position = Vector3.Lerp(camera.transform.position, transform.position, .6f * Time.deltaTime);
            CameraForWinPosition();

            camera.transform.LookAt(new Vector3(0, 155, 0));

        }
    }

    void CameraForWinPosition()
    {
        if(CharacterControl.Instance.reachedWinPoint)
        {
            RenderSettings.ambientLight = new Color(.176f, .176f, .176f);
            directionalLight.SetActive(false);
            camera.transform.position = transform.position;
        }
    }

    void RotateCamera()
    {
        transform.RotateAround(GameManager.Instance.winingPos.position, Vector3.up, 0.2f);
        transform.LookAt(GameManager.Instance.winingPos);
    }

    void StartFireWorks()
    {
        crackers.SetActive(true);
        fireWorksStarted = true;
        camera.camera.nearClipPlane = 7.0f;
    }
}
