/*
 * Checks when a throw happens and what it moves, counting throws through the Swipe sound plays.
 * Short swipes do nothing, and neither do swipes made while paused. A die in flight blocks another
 * throw, and shake mode accepts only a shake. Rolls stay on the chosen die's faces and move the
 * piece whose turn it is. The bot throws by itself on its own turn only.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameFixture;

public class DiceTests
{
    [Fact]
    public void OnlyAFullSwipeOrAChosenShakeThrowsAndOnlyWhileThrowableAndNotPaused()
    {
        GameManager gm = Start(2, "Ann", "Bob");

        // A 30-pixel drag is too short to throw.
        Swipe(100, 130);
        Assert.Equal(0, Throws);

        UIManager.Instance.inGameView.OnPause();
        Swipe();
        Assert.Equal(0, Throws);
        UIManager.Instance.pausePanel.OnResume();
        Assert.True(Engine.RunUntil(() => !UIManager.Instance.pausePanel.gameObject.activeSelf, 100));

        Swipe();
        Assert.Equal(1, Throws);
        Assert.False(DiceSwipeControl.Instance.isDiceThrowable);
        Swipe();
        Assert.Equal(1, Throws);
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 1 && DiceSwipeControl.Instance.isDiceThrowable, 5000));

        // In shake mode a swipe no longer throws; only Shake's fast Mouse X move does.
        gm.shake = true;
        Swipe();
        Assert.Equal(1, Throws);
        Shake();
        Assert.Equal(2, Throws);
    }

    [Fact]
    public void AThrowShowsAFaceOfTheChosenDieAndMovesThePlayerWhoseTurnItIs()
    {
        Boot();
        // Set after Boot's empty prefs and before Play, so the game takes die 2, the four-faced
        // triangular die.
        PlayerPrefs.SetInt("SNL_CURRENT_DICE", 2);
        GameManager gm = Play(2, "Ann", "Bob");
        Assert.NotNull(GameObject.Find("TriangularDice(Clone)"));

        HashSet<int> faces = new HashSet<int>();
        for (int throws = 0; throws < 6; throws++)
        {
            int turn = gm.turnCounter;
            PlayerControl mover = Piece(turn);
            int from = mover.currentStairPosition;
            Swipe();
            Assert.True(Engine.RunUntil(() => UIManager2.instance.scoreEffectPanel.gameObject.activeSelf, 200));
            int roll = DiceSwipeControl.Instance.diceCount;
            Assert.InRange(roll, 1, 4);
            Assert.Equal(roll.ToString(), UIManager2.instance.scoreEffectPanel.diceCountText.text);
            faces.Add(roll);
            Assert.True(Engine.RunUntil(() => gm.turnCounter != turn && DiceSwipeControl.Instance.isDiceThrowable, 5000));
            // Expected square: where a snake from that square ends, else where a ladder ends, else
            // the plain sum. On pattern 0, a piece on 5 rolling 4 climbs from 9 to 61.
            int to = from + roll, snake = SandLGenration.Instance.CheckForSnakePostion(to), ladder = SandLGenration.Instance.CheckForLadderPostion(to);
            Assert.Equal(snake > 0 ? snake : ladder > 0 ? ladder : to, mover.currentStairPosition);
        }
        // The top face comes up too (a roll of 4 is a 5 or 6 on a six-faced die with the same draw).
        Assert.Contains(4, faces);
    }

    [Fact]
    public void TheBotThrowsByItselfOnItsTurnOnly()
    {
        GameManager gm = Start(1, "Ann");

        Swipe();
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 1, 5000));
        Assert.Equal(1, Throws);
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 0 && DiceSwipeControl.Instance.isDiceThrowable, 5000));
        Assert.Equal(2, Throws);
        // The bot started on 0, so its piece stands on its own roll.
        Assert.Equal(DiceSwipeControl.Instance.diceCount, Piece(1).currentStairPosition);

        // A hundred idle frames on Ann's turn bring no throw from the bot.
        Engine.Step(100);
        Assert.Equal(2, Throws);
        Assert.True(DiceSwipeControl.Instance.isDiceThrowable);
    }
}
