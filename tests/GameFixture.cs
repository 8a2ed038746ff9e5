using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// Starts the game the way the host does: a fresh engine and PlayerPrefs file, the host's scenes, the 3D menu's handlers.
static class GameFixture
{
    /// <summary>Fresh engine and an empty prefs file (storedPrefs runs on it first), seeded Random, then the host's scenes with the menu (3d, ugui, ngui) loaded.</summary>
    public static void Boot(Action storedPrefs = null, string menu = "3d")
    {
        Engine.Reset();
        string prefs = Path.Combine(Path.GetTempPath(), "snl-tests-" + Environment.ProcessId + ".json");
        File.Delete(prefs);
        PlayerPrefs.FilePath = prefs;
        storedPrefs?.Invoke();
        AudioController.Played.Clear();
        AudioController.CurrentMusic = null;
        AnalyticsManager.Hits.Clear();
        com.shephertz.app42.gaming.multiplayer.client.WarpClient.Reset();
        Debug.LogToConsole = false;
        UnityEngine.Random.InitState(7);
        ExitGames.Client.Photon.LoadBalancing.LoadBalancingServer.Reset();
        SceneSetup.Register(menu);
    }

    /// <summary>Boot, then a local game (1 player plays the BOT) on board pattern 0.</summary>
    public static GameManager Start(int players, params string[] names)
    {
        Boot();
        return Play(players, names);
    }

    /// <summary>Number of players, names, start, load (Host.Player.StartGame); then board pattern 0, as an online game picks one.</summary>
    public static GameManager Play(int players, params string[] names) => Play("3d", players, names);

    /// <summary>Play, through the given menu's handlers (3d, ugui, ngui).</summary>
    public static GameManager Play(string menu, int players, params string[] names)
    {
        new Player(_ => { }).StartGame(menu, players, names);
        SandLGenration.Instance.parttenNo = 0;
        SandLGenration.Instance.SetRandomPattren();
        Engine.Step();
        return GameManager.Instance;
    }

    public static PlayerControl Piece(int i) => GameManager.Instance.Players[i].GetComponent<PlayerControl>();

    public static IndividualPLayer Panel(int i) => UIManager2.instance.gamePlayPanel.totalPlayers[i];

    /// <summary>Stands the piece on its spot of that stair, as the game places a piece; the stair's trigger then reports it.</summary>
    public static void Place(int player, int square)
    {
        PlayerControl p = Piece(player);
        p.currentStairPosition = square;
        p.SetPosition(square, 0f);
        Engine.Step();
        Assert.Equal(square, p.currentStairPosition);
    }

    /// <summary>The game counts the piece on that square and it stands on its spot there.</summary>
    public static void StandsOn(int player, int square)
    {
        PlayerControl p = Piece(player);
        Assert.Equal(square, p.currentStairPosition);
        Assert.True(Vector3.Distance(p.GetThisStairPos(square).position, p.transform.position) < 1.5f, "piece away from its spot on " + square);
    }

    /// <summary>A thrown die's result handed on as DiceSwipeControl does; then plays until the next player may throw.</summary>
    public static void Turn(int roll)
    {
        GameManager gm = GameManager.Instance;
        int turn = gm.turnCounter;
        DiceSwipeControl.Instance.isDiceThrowable = false;
        gm.SetDiceCount(roll);
        Assert.True(Engine.RunUntil(() => gm.turnCounter != turn && DiceSwipeControl.Instance.isDiceThrowable, 5000), "the turn did not pass");
    }

    /// <summary>A mouse drag from one point to the other over three frames.</summary>
    public static void Swipe(float fromY = 100, float toY = 600)
    {
        Input.SetMousePosition(new Vector3(300, fromY, 0));
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMousePosition(new Vector3(300, toY, 0));
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    /// <summary>A fast move on the Mouse X axis for one frame: a shake, as DiceSwipeControl reads one.</summary>
    public static void Shake()
    {
        Input.SetAxis("Mouse X", 3f);
        Engine.Step();
        Input.SetAxis("Mouse X", 0f);
    }

    public static int Throws => AudioController.Played.FindAll(id => id == "Swipe").Count;
}
