using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loader view.
/// </summary>
public class LoaderView : MonoBehaviour
{
    //To display the information text.
    public Text loaderText;
    //To rotate the rotator.
    public Transform rotator;

    /// <summary>
    /// Degrees per second; the negative value turns the rotator clockwise around Z.
    /// </summary>
    private int rotatorSpeed = -150;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        rotator.Rotate( Vector3.forward * Time.deltaTime * rotatorSpeed );
    }
    /// <summary>
    /// Sets the loader text.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetLoaderText( string text )
    {
        loaderText.text = text;
    }
}
