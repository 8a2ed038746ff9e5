/*
 * Each time the screen is shown, it displays the current player's name and increments a
 * games-played count stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    public Text winnerPlayerName;
    public Text totalGamesPlayed;

    void OnEnable()
    {
        int gamesPlayed = GetGamesPlayed() + 1;
        // The winner is the player who moved last.
        winnerPlayerName.text = GameManager.Instance.currentPlayer.name;
        totalGamesPlayed.text = gamesPlayed.ToString();
        SetGamesPlayed(gamesPlayed);
    }

    int GetGamesPlayed()
    {
        // Seeds the key with 0 on first use, so the first game shows 1.
        if (!PlayerPrefs.HasKey("SNL_GAMES_PLAYED"))
            PlayerPrefs.SetInt("SNL_GAMES_PLAYED", 0);
        return PlayerPrefs.GetInt("SNL_GAMES_PLAYED");
    }
    void SetGamesPlayed(int value)
    {
        PlayerPrefs.SetInt("SNL_GAMES_PLAYED", value);
    }
}
