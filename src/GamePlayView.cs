/*
 * Runs the in-game HUD. It picks the local or network player panel set and orders the panels so
 * each slot maps to a player ID. It shows turn text, stair positions, game speed and a look-ahead
 * of nearby snakes and ladders. sortedPlayerIDs holds 1-based IDs in slot order, and
 * GetCurrentPlayerId turns 0-based turn numbers into slots. While enabled, it listens to
 * PlayerControl.myTurnOver to refresh the look-ahead. SetPlayersAccordingToMode must run before
 * the view is enabled, because OnEnable builds the panels from totalPlayers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePlayView : MonoBehaviour 
{
    public GameObject localMultiPlayer;
    public GameObject networkMultiPlayer;
    public Text informationText;
	public IndividualPLayer[] totalPlayers;
    public IndividualPLayer[] totalMultiPlayers;
    public IndividualPLayer[] totalNetworkMultiPlayers;
    public GameObject laddersInfoObj;
    public GameObject snakesInfoObj;
    public Text ladderInfoValueText;
    public Text snakesInfoValueText;
    public GameObject gameSpeedButton;
    public Text gameSpeedText;
    int currentPlayerId;

    /// <summary>
    /// 1-based player IDs in panel-slot order. In network play the local player is in slot 0.
    /// </summary>
    public List<int> sortedPlayerIDs;

    public int CurrentStairsPos
    {
        get
        {
            return GameManager.Instance.currentPlayer.currentStairPosition;
        }
    }
	void Start () 
	{
		
	}

    void OnPlayerTurnOver()
    {
        SetSnakesAndLaddersInfo();
    }
    void OnEnable()
    {
        SetPlayersUI();
        SetSnakesAndLaddersInfo();
        // Paired with the removal in OnDisable, so a disabled view is no longer called by the
        // static event.
        PlayerControl.myTurnOver += OnPlayerTurnOver;
    }

    void OnDisable()
    {
        PlayerControl.myTurnOver -= OnPlayerTurnOver;
    }

    public void ShowPlayerInformation(Animator animatorToPlay, bool isOpen)
    {
        animatorToPlay.SetBool("canOpen", !isOpen);
    }

    public void SetCurrentStairStatus(int currentStair)
    {
        // Values past the board are held in range: 104 becomes 99 and -3 becomes 0.
        currentStair = Mathf.Clamp(currentStair, 0, 99);
        totalPlayers[GetCurrentPlayerId(GameManager.Instance.currentPlayer.playerId)].SetPlayerPosition(currentStair);
    }

    public void SetPlayersAccordingToMode(bool isNetworkMultiPlayerSelected)
    {
        if (isNetworkMultiPlayerSelected)
        {
            // totalPlayers is swapped to the chosen array, so every later panel lookup uses that
            // set.
            totalPlayers = totalNetworkMultiPlayers;
            networkMultiPlayer.SetActive(true);
            localMultiPlayer.SetActive(false);
        }
        else
        {
            networkMultiPlayer.SetActive(false);
            localMultiPlayer.SetActive(true);
            totalPlayers = totalMultiPlayers;
        }
    }

    public void SetPlayerStatus(int currentPlayerId)
    {
        totalPlayers[GetCurrentPlayerId(currentPlayerId)].SetPlayerIncrementDecrementValue();
    }

    /// <summary>
    /// currentTurn is mapped to its panel slot, and a negative value clears the text.
    /// </summary>
    public void SetInformationText(int currentTurn)
    {
        if (currentTurn >= 0)
        {
            // Turn 0 looks up ID 1 in sortedPlayerIDs, and the panel in that slot supplies the
            // name. A panel named Red gives "Red's Turn".
            informationText.text = totalPlayers[GetCurrentPlayerId(currentTurn)].playerName.text + "'s Turn";
        }
        else
        {
            informationText.text = string.Empty;
        }
    }

    public void OnGameSpeedClick()
    {
        int currentSpeed = GameManager.Instance.SetGameSpeed();
        // A returned speed of 0 labels the button 2X; any other value labels it 1X.
        if (currentSpeed == 0)
        {
            gameSpeedText.text = "2X";
        }
        else
        {
            gameSpeedText.text = "1X";
        }
    }

    int GetCurrentPlayerId(int currentTurn)
    {
        // Searches for ID currentTurn + 1, since turns are 0-based and IDs are 1-based. With
        // sorted IDs [3,4,1,2], turn 0 finds 1 at slot 2. With no match the loop runs out and
        // sortedPlayerIDs.Count is returned.
        int slot = 0;
        for (; slot < sortedPlayerIDs.Count; slot++)
        {
            if (sortedPlayerIDs[slot] == currentTurn + 1)
            {
                break;
            }
        }
        return slot;
    }
    void SetPlayersUI()
    {
        Debug.Log(UIManager.Instance.playerCount);
        // Every panel is hidden first, so panels left on from a game with more players do not stay
        // visible.
        for (int i = 0; i < totalPlayers.Length; i++)
        {
            totalPlayers[i].gameObject.SetActive(false);
        }

        SortPlayerIds();
        

        if (UIManager.Instance.playerCount == 1)
        {
            // A single-player game still shows two panels, the first two slots.
            for (int i = 0; i < 2; i++)
            {
               
                totalPlayers[i].gameObject.SetActive(true);
            }
        }
        else
        {
            if (UIManager.Instance.isMultiplayerSelected)
            {

                for (int i = 0; i < UIManager.Instance.playerCount; i++)
                {
                    // Names come from userNamePanel.names at index ID minus 1, so the slot order
                    // decides which panel gets which name.
                    totalPlayers[i].playerName.text = UIManager2.instance.userNamePanel.names[sortedPlayerIDs[i]-1].ToString();
                }
            }
            for (int i = 0; i < UIManager.Instance.playerCount; i++)
            {
                
                    totalPlayers[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The list is filled afresh on each OnEnable.
    /// </summary>
    void SortPlayerIds()
    {
        sortedPlayerIDs.Clear();
        if (UIManager.Instance.isMultiplayerSelected)
        {

            for (int i = 0; i < UIManager2.instance.userNamePanel.names.Count; i++)
            {
                // Finds the local player's index in playerIDs, adds that ID first and keeps the
                // index in currentPlayerId.
                if ((PhotonManager.Instance.GameInstance.LocalPlayer.ID == PhotonManager.Instance.playerIDs[i]))
                {
                    sortedPlayerIDs.Add(PhotonManager.Instance.playerIDs[i]);
                    currentPlayerId = i;
                    break;
                }
            }

            // Appends the IDs after the local one, then those before it, which rotates the list.
            // With playerIDs [1,2,3,4], the local player at index 2 and four players, the result
            // is [3,4,1,2].
            for (int i = 1; (currentPlayerId + i) < UIManager.Instance.playerCount; i++)
            {
                sortedPlayerIDs.Add(PhotonManager.Instance.playerIDs[currentPlayerId + i]);
            }

            for (int i = 0; i < currentPlayerId; i++)
            {
                sortedPlayerIDs.Add(PhotonManager.Instance.playerIDs[i]);
            }
        }
        else
        {
            // Without networking, the slots are simply IDs 1 to playerCount in order.
            for (int i = 0; i < UIManager.Instance.playerCount; i++)
            {
                sortedPlayerIDs.Add(i + 1);
            }
        }
    }

    void SetSnakesAndLaddersInfo()
    {
        string tempLaddersValue=string.Empty;
        string tempSnakesValue=string.Empty;
        int count=1;
        // Scans the next six squares, stopping at 100. From square 96 only squares 97 to 100 are
        // checked, with count giving offsets 1 to 4.
        for (int j = CurrentStairsPos + 1; j <= Mathf.Clamp(CurrentStairsPos + 6, 0, 100); j++)
        {
            // A ladder start is checked first, so a square holding both counts only as a ladder.
            if (SandLGenration.Instance.CheckForLadderPostion(j) > 0)
            {
                // Offsets build strings such as "+2,+5,". The trailing comma is cut below.
                tempLaddersValue += "+" + count + ",";
            }
            else if (SandLGenration.Instance.CheckForSnakePostion(j) > 0)
            {
                tempSnakesValue += "+" +count + ",";
            }

            count += 1;
        }
        
        if (tempLaddersValue!=string.Empty)
        {
            tempLaddersValue = tempLaddersValue.Substring(0, tempLaddersValue.Length - 1);
        }
        if (tempSnakesValue!=string.Empty)
        {
            tempSnakesValue = tempSnakesValue.Substring(0, tempSnakesValue.Length - 1);
        }
        SetLaddersInfo(tempLaddersValue);
        SetSnakesInfo(tempSnakesValue);
    }

    void SetLaddersInfo(string laddersValue)
    {
        // An empty string hides the panel instead of showing blank text.
        if (laddersValue != string.Empty)
        {
            laddersInfoObj.SetActive(true);
            ladderInfoValueText.text = laddersValue;
        }
        else
        {
            laddersInfoObj.SetActive(false);
        }
    }

    void SetSnakesInfo(string snakesValue)
    {
        if (snakesValue != string.Empty)
        {
            snakesInfoObj.SetActive(true);
            snakesInfoValueText.text = snakesValue;
        }
        else
        {
            snakesInfoObj.SetActive(false);
        }
    }

    public void DisableInfo()
    {
        laddersInfoObj.SetActive(false);
        snakesInfoObj.SetActive(false);
    }
}
