/*
 * Plays moves on board pattern 0 and checks the sounds and effects they set off, read from
 * AudioController.Played and the scene. The first test walks one piece up a ladder and drops
 * another down a snake, and the second waits for thunder while the game stays in dice mode.
 */
using UnityEngine;
using Xunit;
using static GameFixture;

// The sounds and camera effects the scene's animation clips and the game camera start (board pattern 0: ladder 9 -> 61, snake 14 -> 5).
public class SoundTests
{
    [Fact]
    public void AGamePlaysFootstepsReportsTheLadderClimbAndTheSnakeHissesAndSlamsBothDoors()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        Place(0, 4);
        Place(1, 12);

        DiceSwipeControl.Instance.isDiceThrowable = false;
        // A roll of 5 from square 4 lands on the ladder at 9; IsClimbing must turn on during the
        // climb and off again once the turn has passed.
        gm.SetDiceCount(5);
        ClimbAnimationControl climb = Piece(0).climbController;
        Assert.True(Engine.RunUntil(() => climb.IsClimbing, 3000), "the climb was not reported");
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 1 && DiceSwipeControl.Instance.isDiceThrowable, 3000), "the turn did not pass");
        Assert.False(climb.IsClimbing);
        StandsOn(0, 61);
        Assert.Contains("LeftFoot", AudioController.Played);
        Assert.Contains("RightFoot", AudioController.Played);

        // Bob on 12 rolls 2, reaching the snake at 14 and falling to 5.
        Turn(2);
        StandsOn(1, 5);
        Assert.Contains("SnakeEntry", AudioController.Played);
        Assert.Contains("Swoosh", AudioController.Played);
        foreach (int square in new[] { 14, 5 })
        {
            // Stair children are zero-based, so square 14 is child 13, and the door frame at both
            // ends must hold a DoorClose audio object.
            Transform doorFrame = gm.stairs.transform.GetChild(square - 1).FindChild("Door").GetChild(0);
            Assert.NotNull(doorFrame.FindChild("AudioObject DoorClose"));
        }
    }

    [Fact]
    public void TheThunderStormStartsWithTheGameCameraAndStrikesBelowTheTowerInDiceMode()
    {
        GameManager gm = Start(2, "Ann", "Bob");
        Assert.Equal(GameStatus.DiceMode, gm.gameState);

        Assert.True(Engine.RunUntil(() => AudioController.Played.Contains("ThunderStrike"), 1500), "no thunder");
        Assert.Equal(GameStatus.DiceMode, gm.gameState);
        // The strike must sit at y = -115, checked to three decimal places.
        Assert.Equal(-115f, CameraScenematic.instance.lightningStrike.position.y, 3);
    }
}
