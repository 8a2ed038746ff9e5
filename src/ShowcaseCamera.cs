/*
 * Orbits and zooms a camera rig from an IUSerInput source. Each frame Update reads input, then
 * decays and applies the orbit rotation, then decays and applies the zoom. Initialize, run from
 * Start, picks the touch module; userInput stays null until then.
 */
using UnityEngine;

public class ShowcaseCamera : MonoBehaviour {

    public float orbitDamping;
    public float clampAngle;
    public float zoomIntensity;
    public Camera viewCamera;

    internal IUSerInput userInput;
    internal Vector3 cameraOrbitAngularVelocity;
    internal float orbitSpeed = 0.0f;
    internal float pinchSpeed;
    internal Transform thisTransform;
    internal Rigidbody thisRigidBody;
    internal Vector3 targetFocusPoint;
    internal float targetZoomFactor;

    private Vector3 targetRotation;
	
    void Awake()
    {
       
    }

	void Start () {
        Initialize();
	}
	
	// Update is called once per frame
	void Update () 
    {
        ProcessUserInput();
        SmoothCameraOrbit();
        ProcessPinching();
	}

    public void ProcessUserInput()
    {
        if (userInput.UserInteraction())
        {
            if (!userInput.IsPinching())
            {
                ProcessMouseOrbit();
            }
            else
            {
                // The sign of the pinch factor picks the zoom direction, and its size times
                // zoomIntensity gives the zoom speed.
                targetZoomFactor = userInput.GetPinchFactor();
                pinchSpeed = Mathf.Abs(targetZoomFactor * zoomIntensity);
                targetFocusPoint = userInput.GetTargetZoomPosition();
            }
        }
        // Arrow keys raise or lower the rig. The target also has x and z at 0, so the rig drifts
        // toward the vertical axis.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(0.0f, transform.position.y + 10.0f, 0.0f), Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(0.0f, transform.position.y - 10.0f, 0.0f), Time.deltaTime);
        }
    }

    public void ProcessMouseOrbit()
    {
        Vector3 touchSlide = userInput.GetSlideDirection();
     
        float slideDistance = touchSlide.magnitude;
        // The slide's length becomes the orbit speed and its direction the axes: horizontal
        // movement turns about y and vertical movement about x.
        touchSlide = touchSlide.normalized;
        orbitSpeed = slideDistance;

        cameraOrbitAngularVelocity.y = -touchSlide.x;
        cameraOrbitAngularVelocity.x = touchSlide.y;
    }

    public void SmoothCameraOrbit()
    {
        // Speed decays toward zero at a rate set by orbitDamping, so the orbit coasts to a stop
        // after input ends.
        orbitSpeed = Mathf.Lerp(orbitSpeed, 0.0f, Time.deltaTime * orbitDamping);
        targetRotation = thisTransform.localEulerAngles + cameraOrbitAngularVelocity * orbitSpeed;

        // Pitch is held between 5 degrees and clampAngle.
        targetRotation.x = Mathf.Clamp(targetRotation.x, 5.0f, (clampAngle));


        thisTransform.localEulerAngles = Vector3.Lerp(thisTransform.localEulerAngles, targetRotation, Time.deltaTime);
    }

    public void ProcessPinching()
    {
        if (pinchSpeed > 0.0f)
        {
            pinchSpeed = Mathf.Lerp(pinchSpeed, 0.0f, Time.deltaTime * orbitDamping);
            // Local z moves by targetZoomFactor*zoomIntensity at a rate set by pinchSpeed and
            // stays within -400 to -50. Local x and y reset to 0.
            viewCamera.transform.localPosition = new Vector3(0, 0, Mathf.Clamp(Mathf.Lerp(viewCamera.transform.localPosition.z,
            viewCamera.transform.localPosition.z - targetZoomFactor * zoomIntensity, Time.deltaTime * pinchSpeed), -400.0f, -50.0f));
        }
    }

    
    void Initialize()
    {
        cameraOrbitAngularVelocity = Vector3.zero;
        orbitSpeed = 0.0f;
        thisTransform = transform;
        pinchSpeed = 0.0f;
        userInput = new MobileInputModule();
    }
}
