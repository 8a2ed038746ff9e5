using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

// J19: online games over AppWarp, started through the NGUI menu (Host.Player.StartAppWarp), the other user scripted on the same server.
public class AppWarpTests
{
    static List<string> Names() => GameManager.Instance.Players.ConvertAll(p => p.name);

    // The piece's character (its model) and the outfit it wears.
    static string Looks(int player) => GameFixture.Piece(player).thisAnimator.name + " " + GameFixture.Piece(player).clothesRef.Find(c => c.activeSelf).name;

    static bool TurnShown(int turn) => GameManager.Instance.turnCounter == turn && GameManager.Instance.gameState == GameStatus.DiceMode && !GameManager.Instance.isWalking;

    [Fact]
    public void TwoUsersMeetInOneRoomAndEachThrowMovesTheThrowersPieceUntilAWinner()
    {
        GameFixture.Boot(menu: "ngui");
        Player player = new Player(_ => { });
        WarpUser bob = player.StartAppWarp(2, new[] { "Ann", "Bob" }, false).users[0];
        Assert.Equal(Network.roomId, bob.roomId);
        Assert.Equal(SandLGenration.Instance.parttenNo.ToString(), bob.pattern);
        Assert.Equal(new[] { "Ann", "Bob" }, Names());
        Assert.Equal("Character1Model Outfit1", Looks(0));
        Assert.Equal("Character2Model Outfit2", Looks(1));

        // Ann's throw goes to the server: its echo moves her piece, and the server gives Bob the turn.
        GameFixture.Swipe();
        Assert.True(Engine.RunUntil(() => TurnShown(1), 3000), "Ann's move did not end");
        Assert.Equal("Bob", bob.turn);
        // A move Ann sends out of turn fails; Bob's move still counts on her client.
        Network.Instance.sendMove("3");
        int ann = GameFixture.Piece(0).currentStairPosition;
        Assert.True(ann > 0);
        Assert.Equal(0, GameFixture.Piece(1).currentStairPosition);
        Assert.True(Engine.RunUntil(() => TurnShown(0), 3000), "Bob's move did not end");
        Assert.True(GameFixture.Piece(1).currentStairPosition > 0);
        Assert.Equal(ann, GameFixture.Piece(0).currentStairPosition);

        Assert.True(player.PlayToEnd(100000));
        Assert.Equal(GameManager.Instance.Players.Find(p => p.GetComponent<PlayerControl>().currentStairPosition == 100).name, player.Winner);
    }

    [Fact]
    public void AnAcceptedInvitationJoinsTheInvitingRoom()
    {
        GameFixture.Boot(menu: "ngui");
        WarpUser bob = new Player(_ => { }).StartAppWarp(2, new[] { "Ann", "Bob" }, true).users[0];
        Assert.Equal(bob.roomId, Network.roomId);
        Assert.Equal(new[] { "Bob", "Ann" }, Names());
        Assert.Equal(SandLGenration.Instance.parttenNo.ToString(), bob.pattern);
    }
}
