// Acts as the players: goes through the menu with the game's own handlers, swipes the dice, reports what the game shows.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public class Player
    {
        readonly Action<string> output;
        public int Frames, Turns, Snakes, Ladders;
        public string Winner, GamesPlayed;

        PlayerControl mover;
        string turnLine, moveLine;

        public Player(Action<string> output)
        {
            this.output = output;
        }

        /// <summary>Menu: number of players, the names typed in, start, load the game scene; returns when the board is set.</summary>
        public void StartGame(int players, IList<string> names)
        {
            Engine.Step();
            MainUIManager main = MainUIManager.instance;
            main.mainScreen.GetComponent<MainScreenUIManager>().SetTotalPlayers(players);
            main.OpenPlayerEditingScreen();
            Expect(Engine.RunUntil(() => main.playerEditingScreen.activeInHierarchy, 300), "the name screen did not open");
            PlayerNameScreen screen = main.playerEditingScreen.GetComponent<PlayerNameScreen>();
            for (int i = 0; i < players && i < names.Count; i++)
                screen.playerNameInputField[i].text = names[i];
            screen.OnGameStart();
            main.LoadGamePlay();
            Expect(Engine.RunUntil(() => GameManager.Instance != null && GameManager.Instance.Players.Count > 0
                && UIManager2.instance.gamePlayPanel.gameObject.activeSelf, 1000), "the game scene did not start");
        }

        /// <summary>The chosen menu's way to a game (see SceneSetup.Register): "3d", "ugui" or "ngui".</summary>
        public void StartGame(string menu, int players, IList<string> names)
        {
            if (menu == "ugui")
                StartUgui(players, names);
            else if (menu == "ngui")
                StartNgui(players, names);
            else
                StartGame(players, names);
        }

        /// <summary>uGUI menu: Play, local multiplayer, the number of players, the loading bar, the names typed in, OK.</summary>
        public void StartUgui(int players, IList<string> names)
        {
            Engine.Step();
            UIManager2 ui = UIManager2.instance;
            OpenUguiNamePanel(false, players);
            for (int i = 0; i < players && i < names.Count; i++)
                ui.userNamePanel.playerName[i].text = names[i];
            ui.userNamePanel.OnOk();
            Expect(Engine.RunUntil(() => ui.gamePlayPanel.gameObject.activeSelf, 1000), "the game did not start");
        }

        /// <summary>
        /// Online over Photon: the other names join the server first as the host's scripted users; then the uGUI menu's Play,
        /// online, the number of players, the loading bar, the first name typed in, OK (which starts the PhotonManager).
        /// Returns when the room is full and the game has started.
        /// </summary>
        public void StartPhoton(int players, IList<string> names)
        {
            Engine.Step();
            for (int i = 1; i < players; i++)
                PhotonUser.Join(i < names.Count ? names[i] : "Player" + (i + 1), players);
            UIManager2 ui = UIManager2.instance;
            OpenUguiNamePanel(true, players);
            ui.userNamePanel.playerName[0].text = names.Count > 0 ? names[0] : "";
            ui.userNamePanel.OnOk();
            Expect(Engine.RunUntil(() => ui.gamePlayPanel.gameObject.activeSelf, 2000), "the online game did not start");
        }

        // uGUI menu up to the name panel: Play, local or online multiplayer, the number of players, the loading bar.
        public static void OpenUguiNamePanel(bool online, int players)
        {
            UIManager2 ui = UIManager2.instance;
            ui.homePanel.OnPlay();
            if (online)
            {
                ui.modeSelectionPanel.OnNetworkMultiPlayer();
                ui.modeSelectionPanel.OnNetworkPlayerSelect(players);
            }
            else
            {
                ui.modeSelectionPanel.OnMultiPlayer();
                ui.modeSelectionPanel.OnPlayerSelect(players);
            }
            Expect(Engine.RunUntil(() => ui.userNamePanel.gameObject.activeInHierarchy, 1000), "the name panel did not open");
        }

        // NGUI menu (over the game scene) up to the name panel: Play, then the local or online game for that many players.
        static void OpenNguiNamePanel(bool online, int players)
        {
            Engine.Step();
            UIManager ui = UIManager.Instance;
            ui.mainView.OnPlay();
            Expect(Engine.RunUntil(() => ui.gameSelection.gameObject.activeInHierarchy, 300), "the game selection did not open");
            GameSelectionView selection = ui.gameSelection;
            Action[] choices = online
                ? new Action[] { null, selection.NWMultiPlayerTwo, selection.NWMultiPlayerThree, selection.NWMultiPlayerFour }
                : new Action[] { selection.SinglePlayerSelection, selection.MultiPlayerTwo, selection.MultiPlayerThree, selection.MultiPlayerFour };
            choices[players - 1]();
            Expect(Engine.RunUntil(() => ui.userNamePanel.gameObject.activeInHierarchy, 300), "the name panel did not open");
        }

        /// <summary>NGUI menu (over the game scene): Play, the number of players, the names typed in, OK.</summary>
        public void StartNgui(int players, IList<string> names)
        {
            OpenNguiNamePanel(false, players);
            UIManager ui = UIManager.Instance;
            for (int i = 0; i < players && i < names.Count; i++)
                ui.userNamePanel.playerName[i].value = names[i];
            ui.userNamePanel.OnClickOk();
            Expect(Engine.RunUntil(() => GameManager.Instance.Players.Count > 0 && DiceSwipeControl.Instance.isDiceThrowable, 300), "the game did not start");
        }

        /// <summary>
        /// AppWarp through the NGUI menu: Play, online for N players, the client's name (the first) typed in, OK. The other names
        /// are scripted users on the same server; with invite, the second invites the client to its private room and the client
        /// accepts. Returns when the network players are made.
        /// </summary>
        public WarpUsers StartAppWarp(int players, IList<string> names, bool invite)
        {
            OpenNguiNamePanel(true, players);
            UIManager ui = UIManager.Instance;
            List<string> all = new List<string>(names);
            for (int i = all.Count; i < players; i++)
                all.Add("Player" + (i + 1));
            ui.userNamePanel.playerName[0].value = all[0];
            WarpUsers users = WarpUsers.Open(all.GetRange(1, players - 1), players, invite);
            ui.userNamePanel.OnClickOk();
            if (invite)
            {
                Expect(Engine.RunUntil(() => ui.popUps.popup_AcceptRequst.activeSelf, 1000), "no invitation came");
                ui.popUps.OnAccept();
            }
            Expect(Engine.RunUntil(() => GameManager.Instance.Players.Count == players, 1000), "the online game did not start");
            return users;
        }

        /// <summary>Plays until the game-over panel shows; false if it did not within maxFrames.</summary>
        public bool PlayToEnd(int maxFrames)
        {
            PlayerControl.snakeAtThisPos += OnSnake;
            PlayerControl.ladderAtThisPos += OnLadder;
            GameManager.configureBoard += OnTurnDone;
            try
            {
                GameObject gameOver = MainUIManager.instance.gameOverPanel;
                while (!gameOver.activeSelf)
                {
                    if (Frames >= maxFrames)
                        return false;
                    if (HumanMayThrow())
                        Swipe();
                    else
                        Step();
                }
                GameOverScreen screen = gameOver.GetComponent<GameOverScreen>();
                Winner = screen.winnerPlayerName.text;
                GamesPlayed = screen.totalGamesPlayed.text;
                output($"Game over after {Turns} turns: {Winner} wins. Games played: {GamesPlayed}");
                return true;
            }
            finally
            {
                PlayerControl.snakeAtThisPos -= OnSnake;
                PlayerControl.ladderAtThisPos -= OnLadder;
                GameManager.configureBoard -= OnTurnDone;
            }
        }

        /// <summary>What the game is waiting on, for the error when no game over comes.</summary>
        public static string State()
        {
            GameManager gm = GameManager.Instance;
            return $"frame {Engine.FrameCount}: turn of player {gm.turnCounter}, state {gm.gameState}, dice throwable {DiceSwipeControl.Instance.isDiceThrowable}, "
                + $"camera {CameraScenematic.instance.cameraMode}, time scale {Time.timeScale}"
                + string.Concat(gm.Players.ConvertAll(p => $"; {p.name} on {p.GetComponent<PlayerControl>().currentStairPosition} at {p.transform.position}"));
        }

        static bool HumanMayThrow()
        {
            GameManager gm = GameManager.Instance;
            bool botsTurn = UIManager.Instance.isOnePlayerAI && gm.turnCounter == 1;
            return DiceSwipeControl.Instance.isDiceThrowable && gm.gameState == GameStatus.DiceMode && !gm.isWalking && !gm.isFinished && !botsTurn;
        }

        // A swipe up: press, drag, release over three frames.
        void Swipe()
        {
            Input.SetMousePosition(new Vector3(300, 100, 0));
            Input.SetMouseButton(0, true);
            Step();
            Input.SetMousePosition(new Vector3(320, 600, 0));
            Step();
            Input.SetMouseButton(0, false);
            Step();
        }

        void Step()
        {
            bool shown = UIManager2.instance.scoreEffectPanel.gameObject.activeSelf;
            bool result = UIManager2.instance.predictionResultPanel.gameObject.activeSelf;
            Engine.Step();
            Frames++;
            if (!shown && UIManager2.instance.scoreEffectPanel.gameObject.activeSelf)
                OnRoll();
            if (UIManager2.instance.predictionPanel.gameObject.activeSelf && !PredictionManager.Instance.isAnswerGiven)
                Predict();
            if (!result && UIManager2.instance.predictionResultPanel.gameObject.activeSelf)
                output($"           the prediction for the roll of {PredictionManager.Instance.lastGeneratedDiceNumber} is "
                    + (UIManager2.instance.predictionResultPanel.predictionResultText.text.Contains("Correct") ? "right" : "wrong"));
        }

        // While another player is to roll: picks an answer, yes or no, or as many numbers as the question allows, as clicks would.
        void Predict()
        {
            PredictionView panel = UIManager2.instance.predictionPanel;
            string question = panel.questionText.text, answer;
            if (panel.questionCatagory == PredictionManager.QUESTION_CATEGORY.YES_NO)
            {
                bool yes = UnityEngine.Random.Range(0, 2) == 0;
                answer = yes ? "yes" : "no";
                if (yes)
                    panel.OnYesButton();
                else
                    panel.OnNoButton();
            }
            else
            {
                int first = UnityEngine.Random.Range(0, panel.totalNumbers.Length);
                for (int i = 0; i < panel.maxSelectionCounter; i++)
                    panel.totalNumbers[(first + i) % panel.totalNumbers.Length].OnClick();
                answer = string.Join(", ", panel.GetSelectNumbers());
            }
            output($"           {PhotonManager.Instance.GameInstance.PlayerName} predicts \"{question.TrimEnd(' ', ':')}\": {answer}");
        }

        void OnRoll()
        {
            GameManager gm = GameManager.Instance;
            mover = gm.Players[gm.turnCounter].GetComponent<PlayerControl>();
            string name = mover.name;
            string roll = UIManager2.instance.scoreEffectPanel.diceCountText.text;
            Turns++;
            turnLine = $"Turn {Turns,3}: {name} rolls {roll}: square {mover.currentStairPosition}";
            moveLine = null;
        }

        void OnSnake()
        {
            Snakes++;
            moveLine = $" -> {mover.currentStairPosition}, snake down to {mover.snlTargetPosition}";
        }

        void OnLadder()
        {
            Ladders++;
            moveLine = $" -> {mover.currentStairPosition}, ladder up to {mover.snlTargetPosition}";
        }

        void OnTurnDone(PlayerControl next)
        {
            if (turnLine == null)
                return;
            output(turnLine + (moveLine == null ? $" -> {mover.currentStairPosition}" : moveLine + $", now on {mover.currentStairPosition}"));
            turnLine = null;
        }

        static void Expect(bool ok, string what)
        {
            if (!ok)
                throw new InvalidOperationException(what);
        }
    }
}
