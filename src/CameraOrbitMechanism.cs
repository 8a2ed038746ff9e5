using UnityEngine;

/// <summary>
/// Holds no behaviour. The orbit logic lives in ShowcaseCamera.
/// </summary>
public class CameraOrbitMechanism : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
