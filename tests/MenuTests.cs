using UnityEngine;
using Xunit;
using static GameFixture;

public class MenuTests
{
    [Fact]
    public void StartAppliesStoredVolumesAndPlaysMenuMusic()
    {
        Boot(() =>
        {
            PlayerPrefs.SetFloat("SNL_MUSIC_VOL", 0.25f);
            PlayerPrefs.SetFloat("SNL_SFX_VOL", 0.5f);
        });
        Engine.Step();

        Assert.Equal("MenuMusic", AudioController.CurrentMusic);
        AudioController audio = SingletonMonoBehaviour<AudioController>.Instance;
        Assert.Equal(0.25f, audio._GetCategory("Music").Volume);
        foreach (string c in new[] { "SFX", "Snake", "Ladder", "Door", "Character", "Dice" })
            Assert.Equal(0.5f, audio._GetCategory(c).Volume);
        MainScreenUIManager menu = MainUIManager.instance.mainScreen.GetComponent<MainScreenUIManager>();
        Assert.True(menu.gameObject.activeInHierarchy);
        Assert.Equal(0.25f, menu.musicSlider.value);
        Assert.Equal(0.5f, menu.soundSlider.value);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TwoPlayerGameFromTheMenuHasTheTypedAndDefaultNamesAndAwaitsTheFirstThrow()
    {
        GameManager gm = Start(2, "Ann");

        Assert.Equal(new[] { "Ann", "Player2" }, gm.Players.ConvertAll(p => p.name));
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i, Piece(i).playerId);
            Assert.True(Panel(i).gameObject.activeSelf);
            Assert.False(Panel(i + 2).gameObject.activeSelf);
        }
        Assert.Equal("Player2", Panel(1).playerName.text);
        Assert.False(UIManager.Instance.isOnePlayerAI);
        Assert.Same(Piece(0), gm.currentPlayer);
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Assert.False(MainUIManager.instance.mainScreen.activeSelf);
        Assert.False(MainUIManager.instance.loadingScreen.activeSelf);
        Assert.Equal("GameplayMusic", AudioController.CurrentMusic);
        Assert.Equal(GameStatus.DiceMode, gm.gameState);
        Assert.True(DiceSwipeControl.Instance.isDiceThrowable);
    }

    [Fact]
    public void OnePlayerGameFromTheMenuPlaysTheBot()
    {
        GameManager gm = Start(1, "Ann");

        Assert.True(UIManager.Instance.isOnePlayerAI);
        Assert.Equal(new[] { "Ann", "BOT" }, gm.Players.ConvertAll(p => p.name));
        Assert.Equal(1, Piece(1).playerId);
        Assert.Equal("BOT", Panel(1).playerName.text);
        Assert.True(Panel(1).gameObject.activeSelf);
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Assert.True(DiceSwipeControl.Instance.isDiceThrowable);
        Assert.Equal(GameStatus.DiceMode, gm.gameState);
    }
}
