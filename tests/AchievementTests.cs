/*
 * Plays short local games on board pattern 0 and checks several things: the AchievementsManager
 * counters, the level each achievement reaches, what a new boot reads back from the saved "data"
 * pref, and how the menu's achievement items show it. Rolls are handed straight to
 * GameManager.SetDiceCount through Turn, so every square and count is known in advance. Place then
 * sets a piece near the end so that one more fed roll wins.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

// Board pattern 0: ladder 9 -> 61, snake 14 -> 5; nothing on 6, 12, 67, 94, 97, 100.
// Achievement targets (data/achievements.json): won 1, played 5, ladders 10, snakes 10, rolls 25, sixes 5, same game 2.
public class AchievementTests
{
    /// <summary>
    /// Indexes into achievements, listed in the order Counters returns its values. Index 4 is rolls
    /// and index 14 is sixes, as the menu items below confirm.
    /// </summary>
    static readonly int[] Counted = { 0, 1, 2, 3, 4, 14 };

    static int[] Counters(AchievementsManager am) =>
        new[] { am.adventuresWon, am.adventuresPlayed, am.climbLadder, am.snakeBusted, am.rollADice, am.diceValueSix };

    /// <summary>Ann rolls 6, 3 (ladder to 61), 6, then 6 from 94 and wins; Bob rolls 6, 6, 2 (snake to 5): seven rolls, five sixes.</summary>
    static AchievementsManager AnnWinsAGame()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        // Turns alternate Ann, Bob. Ann goes to 6, then 9 and up the ladder to 61, then 67. Bob
        // goes to 6, then 12, then 14 and down the snake to 5.
        foreach (int roll in new[] { 6, 6, 3, 6, 6, 2 })
            Turn(roll);
        AchievementsManager am = AchievementsManager.instance;
        // Both same-game counters hold 1 during the game; after the win the first test finds them
        // back at 0.
        Assert.Equal(new[] { 1, 1 }, new[] { am.climbLadderSameGame, am.snakeBustedSameGame });
        Place(0, 94);
        // Cleared before the roll is fed in, as Turn does for every roll it hands over.
        DiceSwipeControl.Instance.isDiceThrowable = false;
        gm.SetDiceCount(6);
        // The win is awaited through the game-over panel, not Turn, because Turn waits for the
        // turn to pass.
        Assert.True(Engine.RunUntil(() => MainUIManager.instance.gameOverPanel.activeSelf, 3000));
        return am;
    }

    [Fact]
    public void AGameCountsItsRollsSixesLaddersSnakesAndTheWinAndCrossesTheLevelsWhoseTargetIsReached()
    {
        AchievementsManager am = AnnWinsAGame();

        // Seven rolls and five sixes: Ann's 6, 6 and final 6, plus Bob's 6, 6.
        Assert.Equal(new[] { 1, 1, 1, 1, 7, 5 }, Counters(am));
        // Only won (1 of 1) and sixes (5 of 5) reach their first target; the rest stay at level 0.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 1 }, Counted.Select(i => am.achievements[i].currentUpgradeLevel));
        Assert.True(am.achievements[0].upgradeData[0].isClaimble);
        Assert.False(am.achievements[0].upgradeData[1].isClaimble);
        Assert.Equal(new[] { 0, 0 }, new[] { am.climbLadderSameGame, am.snakeBustedSameGame });
    }

    [Fact]
    public void ABotsWinCountsTheGameButNotAWin()
    {
        GameManager gm = Start(1, "Ann");
        // Ann rolls 1, then the bot on 97 is handed a 3 and lands exactly on 100.
        Place(1, 97);
        Turn(1);
        DiceSwipeControl.Instance.isDiceThrowable = false;
        gm.SetDiceCount(3);
        Assert.True(Engine.RunUntil(() => MainUIManager.instance.gameOverPanel.activeSelf, 3000));

        Assert.Equal("BOT", MainUIManager.instance.gameOverPanel.GetComponent<GameOverScreen>().winnerPlayerName.text);
        // Both rolls count and the game counts as played, but the bot's win adds nothing to won.
        Assert.Equal(new[] { 0, 1, 0, 0, 2, 0 }, Counters(AchievementsManager.instance));
    }

    [Fact]
    public void ANewBootLoadsTheSavedCountersAndTheMenusItemsShowStarsAndAClaimableLevelThatAClaimMoves()
    {
        AnnWinsAGame();
        string saved = PlayerPrefs.GetString("data");
        // Boot deletes the prefs file before running this, so the new boot starts from the saved
        // data string alone.
        Boot(() => PlayerPrefs.SetString("data", saved));
        Engine.Step();
        AchievementsManager am = AchievementsManager.instance;
        Assert.Equal(new[] { 1, 1, 1, 1, 7, 5 }, Counters(am));
        Assert.Equal(new[] { 0, 0 }, new[] { am.achievements[8].achievementValue, am.achievements[9].achievementValue });

        MainScreenUIManager menu = MainUIManager.instance.mainScreen.GetComponent<MainScreenUIManager>();
        menu.OpenUpgradesPanel();
        Engine.Step(20);
        AchievementItem sixes = menu.upgradeSelectionPanel.GetChild(14).GetComponent<AchievementItem>();
        AchievementItem rolls = menu.upgradeSelectionPanel.GetChild(4).GetComponent<AchievementItem>();
        Assert.Equal("Lucky Six", sixes.achievementName.text);
        // Two of five stars show: the first is full for the reached level of 5, and the second is
        // empty. 5/25 is the progress toward the next target.
        Assert.Equal(new[] { true, true, false, false, false }, sixes.stars.Select(s => s.enabled));
        Assert.Equal(new[] { 1f, 0f }, sixes.stars.Take(2).Select(s => s.fillAmount));
        Assert.Equal("Roll a six 25 times (5/25)", sixes.achievementDescription.text);
        Assert.True(sixes.claimButton.activeSelf);
        // Rolls has reached no level, so its first star fills to 7 of 25 and no claim is offered.
        Assert.Equal(7f / 25f, rolls.stars[0].fillAmount, 4);
        Assert.False(rolls.stars[1].enabled);
        Assert.False(rolls.claimButton.activeSelf);

        Assert.Equal(10, sixes.GetCandies());
        // Claiming moves the item to level 1 and clears the claim on level 0, so the button hides
        // and no candies remain.
        sixes.OnClaimed();
        Assert.Equal(1, am.achievements[14].levelIdForUI);
        Assert.False(am.achievements[14].upgradeData[0].isClaimble);
        Assert.False(sixes.claimButton.activeSelf);
        Assert.Equal(0, sixes.GetCandies());
    }
}
