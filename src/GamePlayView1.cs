using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game play panel.
/// Handles the UI related stuffs on the game play panel 
/// </summary>
public class GamePlayView1 : MonoBehaviour
{
    /// <summary>
    /// Panel roots for the two multiplayer layouts; SetPlayersAccordingToMode keeps exactly one of
    /// them active.
    /// </summary>
    public GameObject localMultiPlayer;
    public GameObject networkMultiPlayer;
    public Text informationText;

    /// <summary>
    /// Points at one of the two arrays below, chosen by SetPlayersAccordingToMode, so every index
    /// into it depends on that call having run first.
    /// </summary>
    public IndividualPLayer[] totalPlayers;
    public IndividualPLayer[] totalMultiPlayers;
    public IndividualPLayer[] totalNetworkMultiPlayers;

    public GameObject laddersInfoObj;
    public GameObject snakesInfoObj;

    public Text ladderInfoValueText;
    public Text snakesInfoValueText;

    public GameObject gameSpeedButton;
    public Text gameSpeedText;

    private int currentPlayerId;

    /// <summary>
    /// UI panel order: entry k holds the 1-based player id shown in panel k. Each SortPlayerIds
    /// call fills it afresh.
    /// </summary>
    public List<int> sortedPlayerIDs;

    public int CurrentStairsPos
    {
        get
        {
            return GameManager.Instance.currentPlayer.currentStairPosition;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Refreshes the hints after every finished turn so they follow the new current stair.
    /// </summary>
    void OnPlayerTurnOver()
    {
        SetSnakesAndLaddersInfo();
    }

    void OnEnable()
    {
        SetPlayersUI();
        SetSnakesAndLaddersInfo();
        // Subscribed here and removed in OnDisable so a disabled panel never reacts to a turn and
        // no handler is added twice.
        PlayerControl.myTurnOver += OnPlayerTurnOver;
    }

    void OnDisable()
    {
        PlayerControl.myTurnOver -= OnPlayerTurnOver;
    }

    /// <summary>
    /// View the player information.
    /// </summary>
    /// <param name="animatorToPlay">Animator to play.</param>
    /// <param name="isOpen">If set to <c>true</c> is open.</param>
    public void ShowPlayerInformation( Animator animatorToPlay, bool isOpen )
    {
        // The animator flag is the inverse of the state passed in, so passing the currently open
        // state closes the panel and vice versa.
        animatorToPlay.SetBool( "canOpen", !isOpen );
    }
    /// <summary>
    /// Sets the current stair status.
    /// Here the currentStairPosition is passed so that current player with displays its position;
    /// </summary>
    /// <param name="currentStair">Current stair.</param>
    public void SetCurrentStairStatus( int currentStair )
    {
        // Keeps the shown position inside 0..99, so a move past the last stair still displays as
        // 99.
        currentStair = Mathf.Clamp( currentStair, 0, 99 );
        // The game's player id is mapped to a panel index because panels follow sortedPlayerIDs,
        // not game order.
        totalPlayers[GetCurrentPlayerId( GameManager.Instance.currentPlayer.playerId )].SetPlayerPosition( currentStair );
    }
    /// <summary>
    /// Sets the players according to mode.
    /// If isNetworkMultiPlayerSelected is true then totalNetworkMultiPlayers is set as totalPLayers..
    /// else totalMultiPlayers.
    /// </summary>
    /// <param name="isNetworkMultiPlayerSelected">If set to <c>true</c> is network multi player selected.</param>
    public void SetPlayersAccordingToMode( bool isNetworkMultiPlayerSelected )
    {
        if ( isNetworkMultiPlayerSelected )
        {
            totalPlayers            = totalNetworkMultiPlayers;
            networkMultiPlayer.SetActive( true );
            localMultiPlayer.SetActive( false );
        }
        else
        {
            networkMultiPlayer.SetActive( false );
            localMultiPlayer.SetActive( true );
            totalPlayers            = totalMultiPlayers;
        }
    }
    /// <summary>
    /// Sets the status of the player.
    /// </summary>
    /// <param name="currentPlayerId">Current player identifier.</param>
    public void SetPlayerStatus( int currentPlayerId )
    {
        totalPlayers[GetCurrentPlayerId( currentPlayerId )].SetPlayerIncrementDecrementValue();
    }
    /// <summary>
    /// Sets the information text.
    /// If game play happening then currenTurn will be a non negetive value.
    /// normally i will be the currentPlayerNumber so that name of the currentPLayer. so such name will be displayed.
    /// 
    /// If game is not play then currentTurn will be -1. so information text will be emtpty.
    /// 
    /// (0 or Greater) = Game play is happening
    /// (-1) = Not a game.
    /// </summary>
    /// <param name="currentTurn">Current turn.</param>
    public void SetInformationText( int currentTurn )
    {
        if ( currentTurn >= 0 )
        {
            // currentTurn is mapped through sortedPlayerIDs to its panel index.
            informationText.text = totalPlayers[GetCurrentPlayerId( currentTurn )].playerName.text + "'s Turn";
        }
        else
        {
            informationText.text = string.Empty;
        }
    }

    public void OnGameSpeedClick()
    {
        // SetGameSpeed returns the new state; state 0 shows the "2X" label and any other value
        // shows "1X".
        int gameSpeedState = GameManager.Instance.SetGameSpeed();
        if ( gameSpeedState == 0 )
        {
            gameSpeedText.text = "2X";
        }
        else
        {
            gameSpeedText.text = "1X";
        }
    }

    void HandleonSceneLoad( int sceneId )
    {
        if ( sceneId == 1 )
        {
            SetSnakesAndLaddersInfo();
            SetPlayersUI();
        }
    }

    /// <summary>
    /// Gets the current player identifier to be set in the the UI panel index
    /// </summary>
    /// <returns>The current player identifier.</returns>
    /// <param name="currentTurn">Current turn.</param>
    int GetCurrentPlayerId( int currentTurn )
    {
        // Returns sortedPlayerIDs.Count when no entry matches, which is one past the last valid
        // panel index.
        int i = 0;
        for ( ; i < sortedPlayerIDs.Count ; i++ )
        {
            // Game player ids are 0-based and sortedPlayerIDs holds 1-based ids, hence the +1; for
            // example game id 2 matches entry 3.
            if ( sortedPlayerIDs[i] == currentTurn + 1 )
            {
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Sets the players user interface based on the player count and other players name.
    /// First disable all the player info panel.
    /// If player count is one then enable only two info panel. computer and player.
    /// 
    /// else if it is multiplayer or network multiplayer selected then set the names of the players.
    /// and set other info panel be active.
    /// </summary>
    void SetPlayersUI()
    {
        Debug.Log( UIManager.Instance.playerCount );
        // All panels are hidden first so panels left over from a larger earlier game do not stay
        // visible.
        for ( int i = 0 ; i < totalPlayers.Length ; i++ )
        {
            totalPlayers[i].gameObject.SetActive( false );
        }
        SortPlayerIds();
        // A count of 1 still shows two panels: one for the player and one for the opponent.
        if ( UIManager.Instance.playerCount == 1 )
        {
            for ( int i = 0 ; i < 2 ; i++ )
            {
                totalPlayers[i].gameObject.SetActive( true );
            }
        }
        else
        {
            if ( UIManager.Instance.isMultiplayerSelected )
            {
                for ( int i = 0 ; i < UIManager.Instance.playerCount ; i++ )
                {
                    // Names are looked up by sorted id minus one, so panel 0 shows the name of the
                    // first id in sortedPlayerIDs.
                    totalPlayers[i].playerName.text = UIManager2.instance.userNamePanel.names[sortedPlayerIDs[i] - 1].ToString();
                }
            }
            for ( int i = 0 ; i < UIManager.Instance.playerCount ; i++ )
            {
                totalPlayers[i].gameObject.SetActive( true );
            }
        }
        Debug.Log( "YO" );
    }
    /// <summary>
    /// Sorts the player identifiers.
    /// 
    /// If it is multiplayer then add current player at first and then next players in order. at last add the remaining players.
    /// 
    /// else sort it normally.
    /// 
    /// </summary>
    void SortPlayerIds()
    {
        sortedPlayerIDs.Clear();
        if ( UIManager.Instance.isMultiplayerSelected )
        {
            // The loop bound is the names count, but it indexes PhotonManager.playerIDs, so both
            // lists are expected to have the same order and length.
            for ( int i = 0 ; i < UIManager2.instance.userNamePanel.names.Count ; i++ )
            {
                if ( PhotonManager.Instance.GameInstance.LocalPlayer.ID == PhotonManager.Instance.playerIDs[i] )
                {
                    sortedPlayerIDs.Add( PhotonManager.Instance.playerIDs[i] );
                    // currentPlayerId keeps its previous value when the local player is not found.
                    currentPlayerId = i;
                    break;
                }
            }

            // Adds the players after the local one, then the players before it, so the order wraps
            // round. Example with 4 players and local index 2: ids at 2, 3, 0, 1.
            for ( int i = 1 ; currentPlayerId + i < UIManager.Instance.playerCount ; i++ )
            {
                sortedPlayerIDs.Add( PhotonManager.Instance.playerIDs[currentPlayerId + i] );
            }

            for ( int i = 0 ; i < currentPlayerId ; i++ )
            {
                sortedPlayerIDs.Add( PhotonManager.Instance.playerIDs[i] );
            }
        }
        else
        {
            for ( int i = 0 ; i < UIManager.Instance.playerCount ; i++ )
            {
                // Local games use ids 1..playerCount in order.
                sortedPlayerIDs.Add( i + 1 );
            }
        }
    }
    /// <summary>
    /// Sets the snakes and ladders info.
    /// loop thru the next six stair and if it has save stairs to climb then pass that stair position to txt.
    /// 
    /// else pass saki position to text.
    /// </summary>
    void SetSnakesAndLaddersInfo()
    {
        string laddersValue = string.Empty;
        string snakesValue  = string.Empty;
        int stairCount      = 0;
        // Scans the current stair and the next six, capped at 100. stairCount is the offset from
        // the current stair, so a ladder three stairs ahead shows as "+3".
        for ( int i = Mathf.Clamp( CurrentStairsPos + 6, 0, 100 ), j = CurrentStairsPos ; j <= i ; j++ )
        {
            // A stair counts as a ladder first; a stair that reports both a ladder and a snake is
            // listed only under ladders.
            if ( SandLGenration.Instance.CheckForLadderPostion( j ) > 0 )
            {
                laddersValue += "+" + stairCount + ",";
            }
            else if ( SandLGenration.Instance.CheckForSnakePostion( j ) > 0 )
            {
                snakesValue += "+" + stairCount + ",";
            }
            stairCount++;
        }
        if ( laddersValue != string.Empty )
        {
            // Strips the trailing comma, for example "+2,+5," becomes "+2,+5".
            laddersValue = laddersValue.Substring( 0, laddersValue.Length - 1 );
        }
        if ( snakesValue != string.Empty )
        {
            snakesValue = snakesValue.Substring( 0, snakesValue.Length - 1 );
        }
        SetLaddersInfo( laddersValue );
        SetSnakesInfo( snakesValue );
        Debug.Log( "YES" );
    }
    /// <summary>
    /// Sets the ladders info.
    /// </summary>
    /// <param name="laddersValue">Ladders value.</param>
    void SetLaddersInfo( string laddersValue )
    {
        // An empty list hides the hint object rather than showing an empty label.
        if ( laddersValue != string.Empty )
        {
            laddersInfoObj.SetActive( true );
            ladderInfoValueText.text = laddersValue;
        }
        else
        {
            laddersInfoObj.SetActive( false );
        }
    }
    /// <summary>
    /// Sets the snakes info.
    /// </summary>
    /// <param name="snakesValue">Snakes value.</param>
    void SetSnakesInfo( string snakesValue )
    {
        if ( snakesValue != string.Empty )
        {
            snakesInfoObj.SetActive( true );
            snakesInfoValueText.text = snakesValue;
        }
        else
        {
            snakesInfoObj.SetActive( false );
        }
    }
    /// <summary>
    /// Disables the info.
    /// </summary>
    public void DisableInfo()
    {
        laddersInfoObj.SetActive( false );
        snakesInfoObj.SetActive( false );
    }
}
