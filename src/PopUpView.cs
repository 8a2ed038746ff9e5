using System;
using UnityEngine;

/// <summary>
/// Pop up view.
/// </summary>
public class PopUpView : MonoBehaviour
{
    //Show Progess panel on game start.
    public LoadingProgressBarView panelProgress;
    //Show Loader while Downloading a file through web.
    public LoaderView panelLoader;
    //Show if any information is to be displayed.
    public InformationView panelInformation;
    //Show if the user had to select anything.
    public ConfirmationView panelConfirmation;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Shows the loading progress bar panel.
    /// </summary>
    /// <param name="tipText">Tip text.</param>
    /// <param name="actionToPerform">Action to perform.</param>
    public void ShowLoadingProgressBarPanel( string tipText, Action[] actionToPerform )
    {
        // The panel is activated before StartLoading because a coroutine cannot start on an
        // inactive object.
        panelProgress.gameObject.SetActive( true );
        panelProgress.StartLoading( actionToPerform );
        panelProgress.SetTipForGameText( tipText );
    }
    /// <summary>
    /// Shows the loader panel.
    /// </summary>
    /// <param name="infoText">Info text.</param>
    public void ShowLoaderPanel( string infoText )
    {
        panelLoader.gameObject.SetActive( true );
        panelLoader.SetLoaderText( infoText );
    }
    /// <summary>
    /// Shows the information panel.
    /// </summary>
    /// <param name="infoText">Info text.</param>
    public void ShowInformationPanel( string infoText )
    {
        panelInformation.gameObject.SetActive( true );
        panelInformation.SetInformationText( infoText );
    }
    /// <summary>
    /// Shows the confirmation panel.
    /// </summary>
    /// <param name="infoText">Info text.</param>
    /// <param name="buttonType">Button type.</param>
    public void ShowConfirmationPanel( string infoText, ButtonType buttonType )
    {
        panelConfirmation.gameObject.SetActive( true );
        panelConfirmation.SetInformationText( infoText, buttonType );
    }
}
