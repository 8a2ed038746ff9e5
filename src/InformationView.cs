using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Information view.
/// </summary>
public class InformationView : MonoBehaviour
{
    //To display the information
    public Text informationText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Sets the information text.
    /// </summary>
    /// <param name="infoText">Info text.</param>
    public void SetInformationText( string infoText )
    {
        informationText.text = infoText;
    }
    /// <summary>
    /// On OK.
    /// </summary>
    public void OnOK()
    {
        // Only logs; this panel does not close itself here.
        Debug.Log( "ON OK" );
    }
}
