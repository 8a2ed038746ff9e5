using UnityEngine;
using System;

/// <summary>
/// Mode selection view.
/// </summary>
public class ModeSelectionView : MonoBehaviour
{
    public Animator modeSelection;
    public Animator playerSelection;
    public Animator newtworkPlayerSelection;

    /// <summary>
    /// These two flags tell OnBack which sub-panel to close; only one is set at a time.
    /// </summary>
    private bool isPlayerSelectionActivated;
    private bool isNetworkPlayerSelectionActivated;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On multi player is clicked.
    /// </summary>
    public void OnMultiPlayer()
    {
        modeSelection.SetBool( "canPlay", true );
        playerSelection.SetBool( "canPlay", true );
        isPlayerSelectionActivated = true;
    }
    /// <summary>
    /// On network multi player is clicked.
    /// </summary>
    public void OnNetworkMultiPlayer()
    {
        modeSelection.SetBool( "canPlay", true );
        newtworkPlayerSelection.SetBool( "canPlay", true );
        isNetworkPlayerSelectionActivated = true;
    }
    /// <summary>
    /// On player select.
    /// Here the playerCount is set and loading progress bar will be shown.
    /// also Level 1 is loaded. so the handler of onLoadLevel get to play.
    /// </summary>
    /// <param name="playerCount">Player count.</param>
    public void OnPlayerSelect( int playerCount )
    {
        UIManager.Instance.playerCount = playerCount;
        Debug.Log( "MODE " + UIManager.Instance.playerCount );
        // This panel and the home panel are hidden before the loader opens, so neither stays
        // visible during loading.
        gameObject.SetActive( false );
        UIManager2.instance.homePanel.gameObject.SetActive( false );
        UIManager2.instance.popUpPanel.ShowLoadingProgressBarPanel(
            "Invite Your Friends And Play With Them",
            new Action[] {
            UIManager2.instance.userNamePanel.ActiveThePanel
            }
        );
        // Loads scene 1; GamePlayView rebuilds its panels when the loaded scene id is 1.
        Application.LoadLevel( 1 );
    }
    /// <summary>
    /// On the network player selected.
    /// Here the playerCount is set and loading progress bar will be shown.
    /// also Level 1 is loaded. so the handler of onLoadLevel get to play.
    /// 
    /// Here facebook will be false.
    /// </summary>
    /// <param name="playerCount">Player count.</param>
    public void OnNetworkPlayerSelect( int playerCount )
    {
        // Marks the network mode; GamePlayView then orders players by network ids instead of 1..n.
        UIManager.Instance.isMultiplayerSelected = true;
        UIManager.Instance.playerCount = playerCount;
        gameObject.SetActive( false );
        UIManager2.instance.homePanel.gameObject.SetActive( false );
        UIManager.Instance.isFacebookSelected = false;
        UIManager2.instance.popUpPanel.ShowLoadingProgressBarPanel(
            "Invite Your Friends And Play With Them",
            new Action[] {
            UIManager2.instance.userNamePanel.ActiveThePanel
            }
        );
        Application.LoadLevel( 1 );
    }
    /// <summary>
    /// On back.
    /// </summary>
    public void OnBack()
    {
        modeSelection.SetBool( "canPlay", false );
        // Back first closes an open sub-panel; only a second Back scales this panel away.
        if ( isPlayerSelectionActivated )
        {
            isPlayerSelectionActivated = false;
            playerSelection.SetBool( "canPlay", false );
        }
        else if ( isNetworkPlayerSelectionActivated )
        {
            isNetworkPlayerSelectionActivated = false;
            newtworkPlayerSelection.SetBool( "canPlay", false );
        }
        else
        {
            UIManager2.instance.ScaleAnObject(
            transform,
            UnityEngine.Random.Range( 0, 2 ) == 0 ? new Vector3( 1, 0, 1 ) : new Vector3( 0, 1, 1 ),
            true
            );
        }
    }
}
