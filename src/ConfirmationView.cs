/*
 * Shows a message with one of three button pairs, chosen by the ButtonType passed to
 * SetInformationText. Each button handler only writes a line to the console log.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationView : MonoBehaviour 
{
    public Text informationText;
    public GameObject parentYesNo;
    public GameObject parentAcceptDecline;
    public GameObject parentokCancel;
	void Start () 
    {
	
	}
	void Update () 
    {
	
	}

    public void SetInformationText(string infoText, ButtonType buttoType)
    {
        informationText.text = infoText;
        // Each case turns on one parent and turns off the other two, so only the matching pair is
        // visible. A ButtonType with no case here leaves all three groups as they were.
        switch (buttoType)
        {
            case ButtonType.AcceptDecline:
                parentYesNo.SetActive(false);
                parentAcceptDecline.SetActive(true);
                parentokCancel.SetActive(false);
                break;
            case ButtonType.YesNo:
                parentYesNo.SetActive(true);
                parentAcceptDecline.SetActive(false);
                parentokCancel.SetActive(false);
                break;
            case ButtonType.OkCancel:
                parentYesNo.SetActive(false);
                parentAcceptDecline.SetActive(false);
                parentokCancel.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The six handlers below only log. They neither hide the view nor pass the choice on.
    /// </summary>
    public void OnYes()
    {
        Debug.Log("ON YES");
    }

    public void OnNo()
    {
        Debug.Log("ON NO");
    }

    public void OnAccept()
    {
        Debug.Log("ON ACCEPT");
    }

    public void OnDecline()
    {
        Debug.Log("ON DECLINE");
    }

    public void OnOk()
    {
        Debug.Log("On OK");
    }

    public void OnCancel()
    {
        Debug.Log("On CANCEL");
    }
}
