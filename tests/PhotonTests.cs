/*
 * Runs online games through the uGUI menu against scripted users on an in-process server. It
 * checks that every client agrees on the room, board, player order and rolls. StartOnline boots
 * the scene and starts an online game with the given names. The local Play helper then swipes only
 * when PhotonManager reports this client's turn in dice mode, and otherwise steps frames so the
 * scripted users take their own turns. WaitAlone and PhotonUser.Join build rooms step by step for
 * the tests on joining, creating rooms, leaving, winning and predictions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon.LoadBalancing;
using Host;
using UnityEngine;
using Xunit;
using static GameFixture;

// Online games over Photon (J20) with the prediction mini-game (J12): the game's client goes through the uGUI menu, the
// other names are the host's scripted users on the same in-process server, who join first.
public class PhotonTests
{
    static PhotonManager StartOnline(params string[] names)
    {
        Boot(menu: "ugui");
        new Host.Player(_ => { }).StartPhoton(names.Length, names);
        return PhotonManager.Instance;
    }

    static PhotonUser User(string name) => GameObject.Find("PhotonUser " + name).GetComponent<PhotonUser>();

    /// <summary>
    /// Photon actor numbers grow in join order, so sorting by ID lists players in the order they
    /// entered the room.
    /// </summary>
    static IEnumerable<string> InActorOrder(Room room) => room.Players.Keys.OrderBy(id => id).Select(id => room.Players[id].Name);

    // Plays as the game's client: swipes on its own turn in dice mode; true once done holds.
    static bool Play(Func<bool> done, int frames = 5000)
    {
        // Each pass either swipes or steps one frame, so the limit counts passes; the final done()
        // check makes a run that hits the limit return false.
        for (int i = 0; i < frames && !done(); i++)
            if (PhotonManager.Instance.isMyTurn && DiceSwipeControl.Instance.isDiceThrowable && GameManager.Instance.gameState == GameStatus.DiceMode)
                Swipe();
            else
                Engine.Step();
        return done();
    }

    [Fact]
    public void UsersMeetInOneRoomAndBuildTheSameBoardFromItsNameWithTheSamePlayers()
    {
        PhotonManager game = StartOnline("Ann", "Bob", "Cid");

        Room room = game.GameInstance.CurrentRoom;
        string[] players = InActorOrder(room).ToArray();
        Assert.Equal(3, room.PlayerCount);
        // Ann is the game's client and joins last, so it is the last actor; its name only starts
        // with Ann, so the test compares against PlayerName.
        Assert.Equal(new[] { "Bob", "Cid", game.GameInstance.PlayerName }, players);
        Assert.StartsWith("Ann", players[2]);
        foreach (string user in new[] { "Bob", "Cid" })
        {
            Assert.Equal(room.Name, User(user).Client.CurrentRoom.Name);
            Assert.Equal(players, InActorOrder(User(user).Client.CurrentRoom));
        }
        // The room name's last character picks the board, so a name ending in 7 loads pattern 7 on
        // every client.
        Assert.Equal(room.Name[^1] - '0', SandLGenration.Instance.parttenNo);
        Assert.Equal(players, GameManager.Instance.Players.ConvertAll(p => p.name));
        // The game's own panel comes first; the turn text names the first actor.
        Assert.Equal(new[] { players[2], "Bob", "Cid" }, Enumerable.Range(0, 3).Select(i => Panel(i).playerName.text));
        // Bob, the first actor, holds the first turn, so this client waits.
        Assert.Equal("Bob's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Assert.False(game.isMyTurn);
        Assert.Equal(GameStatus.DiceMode, GameManager.Instance.gameState);
    }

    [Fact]
    public void EachThrowGoesThroughSendDiceNumberAndMovesTheSendersPieceOnEveryClient()
    {
        PhotonManager game = StartOnline("Ann", "Bob", "Cid");
        List<(int, int)> moves = new List<(int, int)>();
        List<string> turnTexts = new List<string>();
        // The player index arrives zero-based and is stored plus one, giving Bob 1, Cid 2 and Ann
        // 3.
        GameManager.MovePlayerTowards record = (roll, player) => moves.Add((player + 1, roll));
        GameManager.ConfigureDiceBoard turnOver = next => turnTexts.Add(UIManager2.instance.gamePlayPanel.informationText.text);
        GameManager.movePlayerTowards += record;
        GameManager.configureBoard += turnOver;
        // The handlers sit on static events, so the finally removes them even if the wait fails,
        // and later tests never write into these lists.
        try
        {
            Assert.True(Play(() => moves.Count == 5));
        }
        finally
        {
            GameManager.movePlayerTowards -= record;
            GameManager.configureBoard -= turnOver;
        }

        // Five moves run Bob, Cid, Ann, Bob, Cid.
        Assert.Equal(new[] { 1, 2, 3, 1, 2 }, moves.Select(m => m.Item1));
        // Both scripted users saw the same rolls in the same order, and the first five match the
        // moves, so each throw reached every client.
        Assert.Equal(User("Bob").Rolls, User("Cid").Rolls);
        Assert.Equal(moves, User("Bob").Rolls.Take(5));
        string ann = game.GameInstance.PlayerName;
        // Each turn end names the next player; only four texts are caught because the wait stops
        // at the fifth move.
        Assert.Equal(new[] { "Cid", ann, "Bob", "Cid" }.Select(n => n + "'s Turn"), turnTexts);
    }

    // The game's client alone through the uGUI menu for two players, its PhotonManager in debug mode or not; true once it is in a room.
    static bool WaitAlone(bool debug)
    {
        Engine.Step();
        UIManager2 ui = UIManager2.instance;
        Host.Player.OpenUguiNamePanel(true, 2);
        // Debug mode is set on the prefab before OnOk, so it is in place before the client is
        // brought up.
        ui.photonManagerPrefab.GetComponent<PhotonManager>().isDebugMode = debug;
        ui.userNamePanel.playerName[0].text = "Ann";
        ui.userNamePanel.OnOk();
        // Instance is null until the client exists, and the ?. turns that into a failed check
        // rather than an exception.
        return Engine.RunUntil(() => PhotonManager.Instance?.GameInstance.State == ClientState.Joined, 1000);
    }

    [Fact]
    public void AClientWaitingInItsRoomStartsTheGameWhenTheLastUserJoinsInDebugModeToo()
    {
        Boot(menu: "ugui");
        Assert.True(WaitAlone(true));
        // Bob joins as the second of two players, filling the room, and the game must then start
        // with no further action by this client.
        PhotonUser.Join("Bob", 2);
        Assert.True(Engine.RunUntil(() => UIManager2.instance.gamePlayPanel.gameObject.activeSelf, 2000), "the online game did not start");
        // Only the first three letters are compared, since the client's name may run past Ann.
        Assert.Equal(new[] { "Ann", "Bob" }, GameManager.Instance.Players.ConvertAll(p => p.name[..3]));
        Assert.True(Play(() => User("Bob").Rolls.Count == 2));
    }

    [Fact]
    public void AClientThatFindsNoRoomForItsPlayerCountMakesOne()
    {
        Boot(menu: "ugui");
        // Zed waits in a three-player room, which a client asking for two must not join.
        PhotonUser.Join("Zed", 3);
        Assert.True(Engine.RunUntil(() => User("Zed").Client.State == ClientState.Joined, 300));
        Assert.True(WaitAlone(false), "no room was joined or created");
        Assert.Equal(2, PhotonManager.Instance.GameInstance.CurrentRoom.MaxPlayers);
        PhotonUser.Join("Bob", 2);
        Assert.True(Engine.RunUntil(() => UIManager2.instance.gamePlayPanel.gameObject.activeSelf, 2000), "the online game did not start");
    }

    [Fact]
    public void APlayerLeavingAfterTheTurnHolderLeavesTheTurnWithIt()
    {
        PhotonManager game = StartOnline("Ann", "Bob", "Cid", "Dan");
        Assert.True(Play(() => game.turnCounter == 1));
        int cid = User("Cid").Client.LocalPlayer.ID, dan = User("Dan").Client.LocalPlayer.ID;
        // The order is Bob, Cid, Dan, Ann, with Cid at turn index 1; removing Dan, who sits after
        // Cid, keeps the counter on Cid.
        game.UpdatePlayerIDList(dan);
        Assert.DoesNotContain(dan, game.playerIDs);
        Assert.Equal(cid, game.playerIDs[game.turnCounter]);
        Assert.False(game.isMyTurn);
    }

    [Fact]
    public void AWinnerOnSquare100EndsTheOnlineGame()
    {
        PhotonManager game = StartOnline("Ann", "Bob");
        Assert.True(Play(() => game.isMyTurn && GameManager.Instance.gameState == GameStatus.DiceMode));
        // Piece 1 is this client's, the second actor after Bob; from 99 a roll of 1 reaches 100.
        Place(1, 99);

        DiceSwipeControl.Instance.isDiceThrowable = false;
        game.SendDiceNumber(1);
        GameObject gameOver = MainUIManager.instance.gameOverPanel;
        Assert.True(Engine.RunUntil(() => gameOver.activeSelf, 2000));

        Assert.Equal(game.GameInstance.PlayerName, gameOver.GetComponent<GameOverScreen>().winnerPlayerName.text);
        int rolls = User("Bob").Rolls.Count;
        Engine.Step(300);
        // Bob's roll count stays the same for 300 frames, so no turn follows the win.
        Assert.Equal(rolls, User("Bob").Rolls.Count);
        Assert.False(UIManager2.instance.predictionPanel.gameObject.activeSelf);
    }

    [Fact]
    public void AWaitingPlayerAnswersAPredictionAndSeesRightOrWrongForTheRollThatCame()
    {
        StartOnline("Ann", "Bob");
        PredictionView panel = UIManager2.instance.predictionPanel;
        GameObject result = UIManager2.instance.predictionResultPanel.gameObject;
        int picked = 0;
        // Yes to a yes/no question; to a number question, the numbers 1 up to as many as it allows.
        Assert.True(Play(() =>
        {
            // Answers each question once, only while the panel is up and no answer has been given
            // yet.
            if (panel.gameObject.activeSelf && !PredictionManager.Instance.isAnswerGiven)
            {
                // totalNumbers[i] stands for i + 1; a yes/no question gets Yes with picked left at
                // 0, so the wait goes on until a number question's result shows.
                picked = panel.questionCatagory == PredictionManager.QUESTION_CATEGORY.NUMBERS ? panel.maxSelectionCounter : 0;
                if (picked == 0)
                    panel.OnYesButton();
                for (int i = 0; i < picked; i++)
                    panel.totalNumbers[i].OnClick();
            }
            return result.activeSelf && picked > 0;
        }, 20000));

        int roll = User("Bob").Rolls.Last().roll;
        Assert.Equal(roll, PredictionManager.Instance.lastGeneratedDiceNumber);
        string text = UIManager2.instance.predictionResultPanel.predictionResultText.text;
        // With picks 1 to picked, the prediction holds when the roll is at most picked; picking 3
        // and rolling 2 gives the candies text, while rolling 5 gives the wrong one.
        Assert.Equal(roll <= picked ? "CONGRATULATIONS!!!\n\nYour Prediction is Correct.\nYou've Got 30 Candies." : "Your Prediction is Wrong.\nTry Again.", text);
    }
}
