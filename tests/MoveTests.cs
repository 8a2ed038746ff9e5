/*
 * Plays turns on board pattern 0 through GameFixture and checks where pieces end up and what the
 * player panels, board markers, game-over screen and analytics show. As the assertions after each
 * call show, Turn(n) plays a roll of n for whoever holds the turn, while Place and StandsOn set
 * and check a piece's square. Each test starts its own game.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

// Board pattern 0: snakes 14 -> 5, 18 -> 8, ...; ladders 9 -> 61, 25 -> 37, ...; nothing on 1-4, 6, 7, 10-12, 97, 99, 100.
public class MoveTests
{
    [Fact]
    public void ARollMovesThePieceThatManySquaresAndARollPast100LeavesItInPlace()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        Place(1, 97);

        Turn(3);
        StandsOn(0, 3);

        // Bob on 97 rolls 4, and 101 would pass 100, so he stays on 97 while the turn still goes
        // back to Ann at index 0.
        Turn(4);
        StandsOn(1, 97);
        Assert.Equal(0, gm.turnCounter);
        Assert.False(gm.isFinished);
    }

    [Fact]
    public void ALadderLiftsThePieceToItsTopAndPassesTheTurn()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        Place(0, 4);

        // A roll of 5 from square 4 lands on 9, the foot of the ladder to 61.
        Turn(5);
        StandsOn(0, 61);
        Assert.Equal(1, gm.turnCounter);
        Assert.Equal("Bob's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
    }

    [Fact]
    public void ASnakeThrowsThePieceToItsTailWhereItTurnsSmoothlyPassesTheTurnAndThePanelShowsTheFall()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        Place(0, 8);
        // These two rolls take Ann from 8 to 12 and Bob from 0 to 1, setting up Ann's next turn.
        Turn(4);
        Turn(1);

        // A roll of 2 from 12 lands on the snake head at 14, which drops Ann to 5, so the panel
        // shows 5 - 12 = -7 with the down arrow.
        Turn(2);
        StandsOn(0, 5);
        Assert.Equal(1, gm.turnCounter);
        Assert.Equal("5", Panel(0).playerPosition.text);
        Assert.Equal("-7", Panel(0).incrementDecrementText.text);
        Assert.True(Panel(0).decrementArrow.activeSelf);
        Assert.False(Panel(0).incrementArrow.activeSelf);

        // Thrown, the piece turns up the stairs over several frames, not in one.
        Transform piece = Piece(0).transform;
        float yaw = piece.eulerAngles.y, turned = 0f, most = 0f;
        for (int f = 0; f < 200; f++)
        {
            Engine.Step();
            float step = Mathf.Abs(Mathf.DeltaAngle(yaw, piece.eulerAngles.y));
            turned += step;
            most = Mathf.Max(most, step);
            yaw = piece.eulerAngles.y;
        }
        // The turn passes only if it totals over 30 degrees and no single frame carries a third or
        // more of it.
        Assert.True(turned > 30f && most < turned / 3f, $"turned {turned} degrees, {most} in one frame");
    }

    [Fact]
    public void AfterATurnTheHudShowsTheMoveTheNextPlayerAndTheSnakesAndLaddersAheadOfThem()
    {
        Start(2, "Ann", "Bob");
        // Bob waits on 8, so the ladder foot at 9 is +1 ahead of him and the snake head at 14 is
        // +6.
        Place(1, 8);

        Turn(3);
        GamePlayView hud = UIManager2.instance.gamePlayPanel;
        Assert.Equal("3", Panel(0).playerPosition.text);
        Assert.Equal("3", Panel(0).incrementDecrementText.text);
        Assert.True(Panel(0).incrementArrow.activeSelf);
        Assert.False(Panel(0).decrementArrow.activeSelf);
        Assert.Equal("Bob's Turn", hud.informationText.text);
        Assert.True(hud.laddersInfoObj.activeSelf);
        Assert.Equal("+1", hud.ladderInfoValueText.text);
        Assert.True(hud.snakesInfoObj.activeSelf);
        Assert.Equal("+6", hud.snakesInfoValueText.text);
        Transform board = BoardView.instace.wayPoints[0].parent;
        // Only active markers count: exactly two stay lit, the ladder's green and then the snake's
        // red in board order.
        var shown = Enumerable.Range(0, board.childCount).Select(board.GetChild)
            .Where(c => c.GetComponent<SNLMarkers>() != null && c.gameObject.activeSelf).Select(c => c.renderer.material.color);
        Assert.Equal(new[] { Color.green, Color.red }, shown);
    }

    [Fact]
    public void LandingOn100WinsShowsWinnerAndGamesPlayedFiresCrackersAndLogsTheGameTime()
    {
        Boot();
        PlayerPrefs.SetInt("SNL_GAMES_PLAYED", 4);
        string prefsFile = PlayerPrefs.FilePath;
        Engine.Step(300); // 10 s on the menu: the logged time must be the game's only
        GameManager gm = Play(1, "Ann");
        float started = Time.time;
        Place(0, 97);

        // The dice is locked and the roll set directly, so a roll of 3 from 97 lands exactly on
        // 100.
        DiceSwipeControl.Instance.isDiceThrowable = false;
        gm.SetDiceCount(3);
        GameObject gameOver = MainUIManager.instance.gameOverPanel;
        Assert.True(Engine.RunUntil(() => gameOver.activeSelf, 3000));

        StandsOn(0, 100);
        Assert.True(gm.isFinished);
        GameOverScreen screen = gameOver.GetComponent<GameOverScreen>();
        Assert.Equal("Ann", screen.winnerPlayerName.text);
        Assert.Equal("5", screen.totalGamesPlayed.text);
        PlayerPrefs.FilePath = prefsFile; // read back from the file, as the next run would
        Assert.Equal(5, PlayerPrefs.GetInt("SNL_GAMES_PLAYED"));
        Assert.False(Object.FindObjectOfType<FireCrackers>().crackers.isStopped);
        string[] hit = Assert.Single(AnalyticsManager.Hits).Split('|');
        // Each hit is a line of fields split by '|'; fields 0, 2 and 3 are fixed text and field 1
        // holds whole seconds.
        Assert.Equal(new[] { "Levels", "DarkGameplay", "DarkGameplay" }, new[] { hit[0], hit[2], hit[3] });
        // The seconds must match the game's own play time within one, leaving out the 10 s on the
        // menu; for example, 12.4 s of play accepts a logged 11, 12 or 13.
        Assert.InRange(long.Parse(hit[1]), (long)(Time.time - started) - 1, (long)(Time.time - started) + 1);
        // 200 more frames bring no bot turn and no second hit, so the finished game stays stopped.
        Engine.Step(200);
        Assert.Equal(0, gm.turnCounter);
        Assert.Single(AnalyticsManager.Hits);
    }
}
