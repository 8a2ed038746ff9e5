/*
 * Collects player names before a match and starts it. In local play the names entered, or PlayerN
 * defaults, are copied into the game-play panel, and players are created after a random loading
 * delay. In multiplayer only the first field becomes networkUserName, and photonManagerPrefab is
 * instantiated to connect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UserNameView : MonoBehaviour
{
    public List<InputField> playerName;
    public List<GameObject> playerLabel;
    public string networkUserName;

    public List<string> names;

    void OnEnable()
    {
        SetTextFields();
    }

    public void ActiveThePanel()
    {
        gameObject.SetActive(true);
    }

    public void OnOk()
    {
        if (!UIManager.Instance.isMultiplayerSelected)
        {
            UIManager2.instance.gamePlayPanel.SetPlayersAccordingToMode(false);
            AddPlayerNames();
            UIManager2.instance.popUpPanel.ShowLoaderPanel("Please Wait....");
            StartCoroutine(StopTheLoading());
        }
        else
        {
            UIManager2.instance.gamePlayPanel.SetPlayersAccordingToMode(true);
            AddPlayerNameAsPlayer();
            UIManager2.instance.popUpPanel.ShowLoaderPanel("Connecting To Server... Please Wait...");
            Instantiate(UIManager2.instance.photonManagerPrefab);
            gameObject.SetActive(false);
        }
    }

    IEnumerator StopTheLoading()
    {
        // The loader stays up for a random 2 to 4 whole seconds, since the integer Range excludes
        // its maximum. Players are then created and dice mode set before the game panel is shown.
        yield return new WaitForSeconds(Random.Range(2, 5));
        CreatePlayer();
        GameManager.Instance.gameState = GameStatus.DiceMode;
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        UIManager2.instance.popUpPanel.panelLoader.gameObject.SetActive(false);
        UIManager2.instance.gamePlayPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    


    void SetTextFields()
    {
        // All four labels are hidden first, so only those shown below stay visible. playerLabel
        // needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            playerLabel[i].gameObject.SetActive(false);
        }

        if (!UIManager.Instance.isMultiplayerSelected)
        {
            for (int i = 0; i < UIManager.Instance.playerCount; i++)
            {
                playerLabel[i].gameObject.SetActive(true);
            }
        }

        else
        {
            // Multiplayer shows one name field, and none when Facebook is selected.
            if(!UIManager.Instance.isFacebookSelected)
                playerLabel[0].gameObject.SetActive(true);
        }
    }

    void AddPlayerNames()
    {
        names = new List<string>();
        names.Clear();
        for (int i = 0; i < UIManager.Instance.playerCount; i++)
        {
            if (playerName[i].text != string.Empty)
            {
                names.Add(playerName[i].text);

                UIManager2.instance.gamePlayPanel.totalPlayers[i].playerName.text = playerName[i].text;
            }
            else
            {
                // Blank fields get a default numbered from 1, so an empty third field becomes
                // Player3.
                names.Add("Player" + (i + 1));
                UIManager2.instance.gamePlayPanel.totalPlayers[i].playerName.text = "Player" + (i + 1);
            }
        }
        // A single human gets a BOT opponent in the second slot, so names ends up with two
        // entries.
        if (UIManager.Instance.playerCount == 1)
        {
            names.Add("BOT");
            UIManager2.instance.gamePlayPanel.totalPlayers[1].playerName.text = "BOT";
        }
    }

    void AddPlayerNameAsPlayer()
    {
        // An empty first field falls back to Player.
        if (playerName[0].text == string.Empty)
        {
            networkUserName = "Player";

        }
        else
        {
            networkUserName = playerName[0].text;
        }
    }

    void CreatePlayer()
    {
        // One player means a game against the AI. Otherwise one player is created for each count.
        if (UIManager.Instance.playerCount == 1)
        {
            GameManager.Instance.CreateAI();
        }
        else
        {
            GameManager.Instance.CreatePlayers(UIManager.Instance.playerCount);
        }
    }
}
