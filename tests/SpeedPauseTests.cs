/*
 * Checks the in-game speed button and the pause screen. The speed choice sets Time.timeScale,
 * pausing sets it to 0, and resuming restores the speed chosen before. Leaving through the pause
 * menu's main-menu button returns to the main view, and a fresh game started from there begins at
 * turn 0 with piece 0 on square 0.
 */
using UnityEngine;
using Xunit;
using static GameFixture;

public class SpeedPauseTests
{
    [Fact]
    public void GameSpeedButtonTogglesTwoTimesSpeedAndNamesTheNextChoice()
    {
        Start(2, "Ann", "Bob");
        GamePlayView hud = UIManager2.instance.gamePlayPanel;

        // One click gives 2x speed, after which the label offers 1X and each frame's deltaTime
        // doubles.
        hud.OnGameSpeedClick();
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal("1X", hud.gameSpeedText.text);
        Assert.Equal(2f * Engine.FrameStep, Time.deltaTime);

        hud.OnGameSpeedClick();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("2X", hud.gameSpeedText.text);
    }

    [Fact]
    public void PauseStopsTimeResumeRestoresTheChosenSpeedAndMainMenuLeadsToASecondGame()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        UIManager2.instance.gamePlayPanel.OnGameSpeedClick();
        PauseScreen pause = UIManager.Instance.pausePanel;

        UIManager.Instance.inGameView.OnPause();
        Assert.True(pause.gameObject.activeSelf);
        // Pause stops time and puts the game in UI mode, and resume then brings back the 2x chosen
        // before, not 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameStatus.UIMode, gm.gameState);
        pause.OnResume();
        Assert.True(Engine.RunUntil(() => !pause.gameObject.activeSelf, 100));
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(GameStatus.DiceMode, gm.gameState);

        // No pause while a piece walks.
        DiceSwipeControl.Instance.isDiceThrowable = false;
        gm.SetDiceCount(4);
        Assert.True(Engine.RunUntil(() => gm.gameState == GameStatus.Running, 200));
        // While a piece is running, OnPause leaves the pause screen closed.
        UIManager.Instance.inGameView.OnPause();
        Assert.False(pause.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 1 && DiceSwipeControl.Instance.isDiceThrowable, 3000));

        UIManager.Instance.inGameView.OnPause();
        pause.OnMainMenu();
        Engine.Step(60);
        Assert.True(UIManager.Instance.mainView.gameObject.activeSelf);
        Assert.False(UIManager.Instance.inGameView.gameObject.activeSelf);
        Assert.False(pause.gameObject.activeSelf);

        gm = Play(2, "Cid", "Dee");
        Assert.Equal(new[] { "Cid", "Dee" }, gm.Players.ConvertAll(p => p.name));
        Assert.Equal(0, gm.turnCounter);
        // The second game starts from scratch, at turn 0 with piece 0 on square 0.
        Assert.Equal(0, Piece(0).currentStairPosition);
        Swipe();
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 1 && DiceSwipeControl.Instance.isDiceThrowable, 3000));
        // Starting from 0, the first swipe moves piece 0 by the dice value.
        Assert.Equal(DiceSwipeControl.Instance.diceCount, Piece(0).currentStairPosition);
    }
}
