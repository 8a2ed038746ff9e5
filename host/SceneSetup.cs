// The engine's part of the scenes: builds the objects Unity's scene files would hold and wires their inspector fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneSetup
    {
        /// <summary>
        /// Stair n of the spiral sits n × StairRise up and is turned StairTurn × n degrees around
        /// the axis. For example, stair 10 stands at y 15.26 and is turned −105.9°. Stairs also
        /// sets the number of mini-board squares.
        /// </summary>
        public const int Stairs = 100;
        public const float StairRise = 1.526f, StairTurn = 10.59f;
        // Standing spots of players 0..3 and the middle, as distances from the tower's axis.
        static readonly float[] SpotRadius = { 10f, 8.5f, 7f, 5.5f };
        /// <summary>
        /// This is midway between the outermost and innermost spots: (10 + 5.5) / 2 = 7.75. The
        /// trigger, door, signage and middle point of every stair lie at this radius.
        /// </summary>
        const float MiddleRadius = 7.75f;

        /// <summary>
        /// Both achievements.json and the patterns folder are read from here. File.ReadAllText and
        /// Directory.GetFiles throw if they are absent.
        /// </summary>
        public static string DataDir => Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// Parent of the placeholders made by Placeholder. BuildMenu and BuildGame reset it before
        /// adding anything, so a FillAll run while a scene is being built puts its placeholders
        /// under that scene's Placeholders object.
        /// </summary>
        static Transform holder;

        /// <summary>
        /// Registers scenes 0 (menu), 1 (game), 2 (reset) and the resources, then loads scene 0 and shows the chosen
        /// menu: "3d" (MainUIManager), "ugui" (UIManager2's home panel) or "ngui" (UIManager's main view, shown over
        /// the game scene, which the NGUI menu's handlers use while it shows).
        /// </summary>
        public static void Register(string menu = "3d")
        {
            // Registration runs before any load, so each scene number already has its builder when
            // it is loaded.
            Engine.RegisterScene(0, BuildMenu);
            Engine.RegisterScene(1, BuildGame);
            Engine.RegisterScene(2, BuildReset);
            // LadderSetupPrefab runs no FillAll, so its components wait in the pending list. The
            // first FillAll while scene 0 is built fills them, with the menu's holder.
            Resources.Register("LaddersSetup/DefaultLadderSetup", LadderSetupPrefab());
            // Scene 0 loads before any menu choice, because every branch below goes through the
            // menu managers' instances.
            Engine.LoadScene(0);
            if (menu == "3d")
                return;
            // The uGUI and NGUI menus both start by hiding the 3D menu's main screen.
            MainUIManager.instance.mainScreen.SetActive(false);
            if (menu == "ugui")
            {
                UIManager2.instance.homePanel.gameObject.SetActive(true);
                return;
            }
            // The step has to come before LoadLevel(1), so the kept mark is already set when the
            // game scene replaces scene 0.
            Engine.Step(); // the menu marks itself kept across loads in its Start
            // The NGUI main view is turned on only after the game scene is loaded.
            Application.LoadLevel(1);
            UIManager.Instance.mainView.gameObject.SetActive(true);
        }

        // ---------- scene 0: menu, UI, managers (kept across loads by DoNotDestroy) ----------
        static void BuildMenu()
        {
            // The root is built inactive and switched on only after wiring and FillAll, so no
            // component wakes up with unset fields.
            GameObject root = Go("Menu", null, false);
            // The holder is set before the first Add, so every placeholder of the menu lands under
            // it.
            holder = Go("Placeholders", root.transform).transform;
            Add<DoNotDestroy>(root);

            // Seven categories, one per kind of sound the game plays.
            AudioController audio = Add<AudioController>(Go("AudioController", root.transform));
            foreach (string c in new[] { "Music", "SFX", "Snake", "Ladder", "Door", "Character", "Dice" })
                audio.AddCategory(c);
            SoundManager sound = Add<SoundManager>(Go("SoundManager", root.transform));
            sound.cameraAudioObject = Add<AudioObject>(Go("CameraAudioObject", sound.transform));
            // The camera audio object gets its own AudioSource.
            Add<AudioSource>(sound.cameraAudioObject.gameObject);
            Add<DataManagaer>(Go("DataManagaer", root.transform));
            AchievementsManager achievements = Add<AchievementsManager>(Go("AchievementsManager", root.transform));
            // The achievements' default values come from data/achievements.json as a TextAsset.
            achievements.defaultJSONValues =
                new TextAsset(File.ReadAllText(Path.Combine(DataDir, "achievements.json")));

            PlayerManager pm = Add<PlayerManager>(Go("PlayerManager", root.transform));
            // Index i stands for the same character in both lists. Each prefab builder runs
            // FillAll, which also gives placeholders to every menu component added before this
            // loop, so those must be fully wired by now.
            for (int i = 0; i < 8; i++)
            {
                pm.characterTypes.Add(UICharacterPrefab(i));
                pm.inGameCharacters.Add(PiecePrefab(i));
            }

            GameObject canvas = Go("Canvas", root.transform);
            // Ui adds the Image through Add, and FadderImage is then added next to it.
            Add<FadderImage>(Ui("Fadder", canvas.transform, typeof(Image)));

            UIManager ui = Add<UIManager>(Go("UIManager", root.transform));
            ui.diceSelectionPanel = Add<DiceSelection>(Go("DiceSelectionPanel", canvas.transform, false));
            // Each DicePrefab call runs FillAll after the DiceSelection and UIManager are added,
            // so their unset engine-typed fields get placeholders here. Later assignments simply
            // replace them, and game-class fields are never made up.
            ui.diceSelectionPanel.dicePrefabs = new[] { DicePrefab("RegularDice"), DicePrefab("OctagonalDice"), DicePrefab("TriangularDice") };

            // The in-game HUD and pause panel (InGame.OnPause, PauseScreen) and the views PauseScreen.OnMainMenu fades.
            ui.alphaView = Add<AlphaView>(Go("AlphaView", canvas.transform));
            ui.mainView = Add<MainView>(Go("MainView", canvas.transform, false));
            ui.inGameView = Add<InGame>(Go("InGameView", canvas.transform, false));
            // Each player gets two labels, so playerTag[i] and playerDisplayTag[i] both belong to
            // player i.
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                ui.inGameView.playerTag.Add(Add<UILabel>(Go("PlayerTag" + (i + 1), ui.inGameView.transform)));
                ui.inGameView.playerDisplayTag.Add(Add<UILabel>(Go("PlayerDisplayTag" + (i + 1), ui.inGameView.transform)));
            }
            ui.inGameTimer = Add<InGameTimer>(Go("InGameTimer", canvas.transform, false));
            ui.scoreEffect = Add<ScoreEffectsVisualizations>(Go("ScoreEffect", canvas.transform, false));
            ui.pausePanel = Add<PauseScreen>(Go("PausePanel", canvas.transform, false));

            UIManager2 ui2 = Add<UIManager2>(Go("UIManager2", root.transform));
            // The panel object is made without a component; GamePlayView is added to it through
            // Add.
            GamePlayView gp = Add<GamePlayView>(Ui("GamePlayPanel", canvas.transform, null, false));
            gp.totalMultiPlayers = PlayerPanels("Local", gp.transform);
            gp.totalNetworkMultiPlayers = PlayerPanels("Network", gp.transform);
            // totalPlayers starts as the same array as the local set.
            gp.totalPlayers = gp.totalMultiPlayers;
            ui2.gamePlayPanel = gp;
            ui2.scoreEffectPanel = Add<ScoreEffectView>(Ui("ScoreEffectPanel", canvas.transform, null, false));
            ui2.predictionPanel = Add<PredictionView>(Ui("PredictionPanel", canvas.transform, null, false));
            ui2.predictionResultPanel = Add<PredictionResultPanel>(Ui("PredictionResultPanel", canvas.transform, null, false));
            PopUpView popUp = Add<PopUpView>(Ui("PopUpPanel", canvas.transform));
            // The pop-up panel stays active, while its loader starts hidden inside it.
            popUp.panelLoader = Add<LoaderView>(Ui("Loader", popUp.transform, null, false));
            ui2.popUpPanel = popUp;

            MainUIManager main = Add<MainUIManager>(Go("MainUIManager", root.transform));
            main.mainCanvas = canvas;
            main.mainScreen = Ui("MainScreen", canvas.transform);
            Add<MainScreenUIManager>(main.mainScreen);
            GameObject names = Ui("PlayerEditingScreen", canvas.transform, null, false);
            PlayerNameScreen pns = Add<PlayerNameScreen>(names);
            // For each player this adds one entry to each of the six lists, so index i of each
            // list is player i's.
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                pns.playerNameInputField.Add(Add<InputField>(Ui("NameInput" + (i + 1), names.transform)));
                pns.playerEditSubPanels.Add(Ui("EditPanel" + (i + 1), names.transform, null, false));
                pns.playerEditNameSubPanels.Add(Ui("EditNamePanel" + (i + 1), names.transform, null, false));
                pns.characterPoints.Add(Go("CharacterPoint" + (i + 1), names.transform).transform);
                pns.petPoints.Add(Go("PetPoint" + (i + 1), names.transform).transform);
                pns.nameTexts.Add(Add<Text>(Ui("CharacterName" + (i + 1), names.transform)));
            }
            main.playerEditingScreen = names;
            // Ui adds GameOverScreen through Add, so it is filled like any other built component.
            main.gameOverPanel = Ui("GameOverPanel", canvas.transform, typeof(GameOverScreen), false);
            main.loadingScreen = Ui("LoadingScreen", canvas.transform, null, false);
            main.gameplayScreen = Ui("GameplayScreen", canvas.transform, null, false);
            // MenuPanels reads the player panel arrays and ui2.popUpPanel, so it must come after
            // both are set. AchievementsPanel needs the MainScreenUIManager added above.
            MenuPanels(canvas.transform, ui, ui2);
            AppWarpPanels(canvas.transform, ui);
            PhotonParts(ui2);
            AchievementsPanel(main.mainScreen.GetComponent<MainScreenUIManager>(), achievements);
            BuildChoices(root, canvas, main, pm, ui, ui2);

            // This fills everything added since the last DicePrefab's FillAll; only after that
            // does the menu root wake.
            FillAll();
            root.SetActive(true);
        }

        // AppWarp (job J19): the client and the NGUI panels its callbacks open.
        static void AppWarpPanels(Transform canvas, UIManager ui)
        {
            // canvas.parent is the menu root, so Network is a sibling of the Canvas and not part
            // of it.
            Add<Network>(Go("Network", canvas.parent));
            ui.multiPlayerOptions = Add<MultiPlayerOptions>(Go("MultiPlayerOptions", canvas, false));
            ui.nwPanel = Add<NetworkPanel>(Go("NetworkPanel", canvas, false));
        }

        // The uGUI menu (UIManager2) and the NGUI menu (UIManager): the panels their handlers open and the fields they read.
        static void MenuPanels(Transform canvas, UIManager ui, UIManager2 ui2)
        {
            // Each player panel is a child of the group made by PlayerPanels, so its parent is
            // that group, e.g. "LocalPlayers". This needs at least one player.
            ui2.gamePlayPanel.localMultiPlayer = ui2.gamePlayPanel.totalMultiPlayers[0].transform.parent.gameObject;
            ui2.gamePlayPanel.networkMultiPlayer = ui2.gamePlayPanel.totalNetworkMultiPlayers[0].transform.parent.gameObject;
            ui2.homePanel = Add<HomePanelView>(Ui("HomePanel", canvas, null, false));
            ui2.modeSelectionPanel = Add<ModeSelectionView>(Ui("ModeSelectionPanel", canvas, null, false));
            ui2.settingPanel = Add<SettingPanelView>(Ui("SettingPanel", canvas, null, false));
            UserNameView names = Add<UserNameView>(Ui("UserNamePanel", canvas, null, false));
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                names.playerLabel.Add(Ui("NameLabel" + (i + 1), names.transform));
                // Each input is nested under its label, so playerLabel[i] must exist before its
                // input is added.
                names.playerName.Add(Add<InputField>(Ui("NameInput" + (i + 1), names.playerLabel[i].transform)));
            }
            ui2.userNamePanel = names;
            // The progress bar lives inside the pop-up panel, which therefore has to be set before
            // MenuPanels runs.
            LoadingProgressBarView bar = Add<LoadingProgressBarView>(Ui("ProgressPanel", ui2.popUpPanel.transform, null, false));
            bar.loadingDots = new[] { Ui("Dot1", bar.transform), Ui("Dot2", bar.transform), Ui("Dot3", bar.transform) };
            bar.sliderForLevelLoad = Add<Slider>(Ui("LoadingSlider", bar.transform));
            ui2.popUpPanel.panelProgress = bar;

            ui.gameSelection = Add<GameSelectionView>(Go("GameSelection", canvas, false));
            ui.popUps = Add<PopUp>(Go("PopUps", canvas));
            UserName userName = Add<UserName>(Go("UserName", canvas, false));
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                userName.playerLabel.Add(Add<UILabel>(Go("NameLabel" + (i + 1), userName.transform)));
                userName.playerName.Add(Add<UIInput>(Go("NameInput" + (i + 1), userName.transform)));
            }
            ui.userNamePanel = userName;
            ui.settings = Add<SettingsView>(Go("Settings", canvas, false));
            // Both NGUI toggles share group 1 and call the same dice-control handler when they
            // change.
            foreach (string name in new[] { "Toggle - Shake", "Toggle - Swipe" })
            {
                UIToggle toggle = Add<UIToggle>(Go(name, ui.settings.transform));
                toggle.group = 1;
                toggle.onChange.Add(ui.settings.OnToggleDiceControll);
            }
        }

        // Online play over Photon: the prefab UserNameView.OnOk instantiates (its PhotonManager not in debug mode) and the
        // prediction panel's six number buttons.
        static void PhotonParts(UIManager2 ui2)
        {
            ui2.photonManagerPrefab = Engine.CreatePrefab("PhotonManager");
            // The prefab gets its PhotonManager here, with debug mode off.
            Add<PhotonManager>(ui2.photonManagerPrefab).isDebugMode = false;
            PredictionView prediction = ui2.predictionPanel;
            prediction.numberButtons = Ui("NumberButtons", prediction.transform);
            // Six buttons whose texts read "1" to "6"; totalNumbers[i] shows i + 1.
            prediction.totalNumbers = new PredictionNumberselection[6];
            for (int i = 0; i < prediction.totalNumbers.Length; i++)
            {
                prediction.totalNumbers[i] = Add<PredictionNumberselection>(Ui("Number" + (i + 1), prediction.numberButtons.transform));
                prediction.totalNumbers[i].numbers = Add<Text>(Ui("Text", prediction.totalNumbers[i].transform));
                prediction.totalNumbers[i].numbers.text = (i + 1).ToString();
            }
        }

        // The upgrades panel the 3D menu opens (MainScreenUIManager.OpenUpgradesPanel) holds the 15 achievement items: name and
        // description texts, a claim button and five stars, which the item shows as it opens.
        static void AchievementsPanel(MainScreenUIManager menu, AchievementsManager manager)
        {
            // The panel is created inactive under the main screen, and its RectTransform comes
            // from Ui.
            GameObject panel = Ui("UpgradesPanel", menu.transform, null, false);
            menu.upgradeSelectionPanel = panel.GetComponent<RectTransform>();
            // Item ids run 0 to 14, and each item's acID is its own id.
            for (int id = 0; id < 15; id++)
            {
                AchievementItem item = Add<AchievementItem>(Ui("Achievement" + id, panel.transform));
                item.acID = id;
                item.achievementManager = manager;
                item.achievementName = Add<Text>(Ui("Name", item.transform));
                item.achievementDescription = Add<Text>(Ui("Description", item.transform));
                // Ui adds the Button through Add; the claim button starts hidden.
                item.claimButton = Ui("ClaimButton", item.transform, typeof(Button), false);
                item.stars = new Image[5];
                for (int s = 0; s < 5; s++)
                {
                    item.stars[s] = Add<Image>(Ui("Star" + (s + 1), item.transform));
                    // All five stars start disabled.
                    item.stars[s].enabled = false;
                }
            }
        }

        /// <summary>
        /// Builds a group named kind + "Players", e.g. "LocalPlayers", holding MAX_PLAYERS panels
        /// named "LocalPlayer1" and up. It returns them in player order.
        /// </summary>
        static IndividualPLayer[] PlayerPanels(string kind, Transform parent)
        {
            GameObject group = Ui(kind + "Players", parent);
            IndividualPLayer[] panels = new IndividualPLayer[PlayerManager.MAX_PLAYERS];
            for (int i = 0; i < panels.Length; i++)
                panels[i] = Add<IndividualPLayer>(Ui(kind + "Player" + (i + 1), group.transform));
            return panels;
        }

        // ---------- scene 1: the tower and the game ----------
        static void BuildGame()
        {
            // As with the menu, the root stays inactive until FillAll has run.
            GameObject root = Go("Game", null, false);
            holder = Go("Placeholders", root.transform).transform;

            GameObject stairs = Go("Stairs", root.transform);
            for (int n = 1; n <= Stairs; n++)
                Stair(n, stairs.transform);

            SandLGenration snl = Add<SandLGenration>(Go("SandLGenration", root.transform));
            snl.stair = stairs.transform;
            // Sorting the file names ordinally keeps the pattern order stable, whatever order
            // Directory.GetFiles returns them in.
            snl.patternJsons = Directory.GetFiles(Path.Combine(DataDir, "patterns"), "*.json")
                .OrderBy(f => f, StringComparer.Ordinal).Select(File.ReadAllText).ToList();

            GameManager gm = Add<GameManager>(Go("GameManager", root.transform));
            gm.stairs = stairs;
            gm.sAndLObject = snl;
            gm.gameSpeeds = new[] { 1f, 2f };
            gm.characterPlacement = Go("CharacterPlacement", root.transform).transform;

            // Camera rig: the pivot sits on the tower's axis, the camera position hangs 40 out from it.
            Transform pivot = Go("WalkCycleVector", root.transform).transform;
            Transform camPos = Go("CamPosVector", pivot).transform;
            camPos.localPosition = new Vector3(0, 0, 40);
            // The camera hangs under its own rig, not under the pivot. CameraScenematic reads the
            // pivot and camera position through its fields.
            GameObject cam = Go("Main Camera", Go("CameraRig", root.transform).transform);
            cam.tag = "MainCamera";
            Add<Camera>(cam);
            CameraScenematic cs = Add<CameraScenematic>(cam);
            cs.walkCycleVector = pivot;
            cs.camPosVector = camPos;
            cs.distance = 40;
            cs.cameraMode = CameraScenematic.CameraMode.None;
            GameObject cine = Go("CinematicAnimator", Go("CinematicRig", root.transform).transform);
            Add<Animator>(cine);
            Add<CinematicAnimator>(cine);
            cs.cinematicAnimator = cine.transform;

            AnimationController ac = Add<AnimationController>(Go("AnimationController", root.transform));
            // The snake and its Animator are kept so that the snake can be hidden and its clip
            // events added once the scene is active.
            ac.snake = Go("Snake", root.transform);
            GameObject snakeModel = Go("SnakeModel", ac.snake.transform);
            Animator snakeAnim = Add<Animator>(snakeModel);
            Add<SankeAnimationControl>(snakeModel);
            Add<LadderController>(Go("LadderController", root.transform));

            // GameManager and DiceSwipeControl share one dice camera.
            Camera diceCam = Add<Camera>(Go("DiceCamera", root.transform));
            gm.diceViewCamera = diceCam;
            DiceSwipeControl dsc = Add<DiceSwipeControl>(Go("DiceSwipeControl", root.transform));
            dsc.dicePlayCam = diceCam;

            BoardView board = Add<BoardView>(Go("BoardView", root.transform));
            Transform mini = Go("MiniBoard", root.transform).transform;
            // Ten squares per row: square n sits at x = (n − 1) % 10 and z = (n − 1) / 10 with
            // integer division. Square 23 lands at (2, 0, 2) and square 100 at (9, 0, 9).
            // wayPoints[n − 1] is square n.
            for (int n = 1; n <= Stairs; n++)
            {
                Transform p = Go("Square" + n, mini).transform;
                p.localPosition = new Vector3((n - 1) % 10, 0, (n - 1) / 10);
                board.wayPoints.Add(p);
            }
            board.snakeObject = Engine.CreatePrefab("BoardSnake");
            board.ladderObject = Engine.CreatePrefab("BoardLadder");
            // The board ladder prefab gets a Rungs child with a MeshRenderer.
            Add<MeshRenderer>(Go("Rungs", board.ladderObject.transform));
            board.snakesAndLaddersMarkerPrefab = Engine.CreatePrefab("Marker");
            Add<MeshRenderer>(board.snakesAndLaddersMarkerPrefab);
            Add<SNLMarkers>(board.snakesAndLaddersMarkerPrefab);
            
            Add<FireCrackers>(Go("FireCrackers", root.transform));
            Add<PredictionManager>(Go("PredictionManager", root.transform));

            // FillAll runs before the root wakes; the snake is only hidden after waking, as the
            // comment below says.
            FillAll();
            root.SetActive(true);
            // The snake wakes with the scene (its control is read before it is first shown), then hides until a snake bites.
            ac.snake.SetActive(false);
            // These events have no state name, unlike the door and piece events, which name
            // theirs.
            snakeAnim.AddClipEvent(null, 0.2f, "SnakeHiss");
            snakeAnim.AddClipEvent(null, 0.35f, "SnakeWoose");
            snakeAnim.AddClipEvent(null, 0.5f, "DragBoy");
        }

        // One stair of the spiral: the stair object turns around the tower's axis, its parts lie along its local x.
        static void Stair(int n, Transform parent)
        {
            GameObject s = Go("Stair" + n, parent);
            // For example, stair 3 sits at y 4.578 and is turned −31.77° about the axis.
            s.transform.localPosition = new Vector3(0, n * StairRise, 0);
            s.transform.localRotation = Quaternion.Euler(0, -StairTurn * n, 0);
            StairConfig sc = Add<StairConfig>(s);

            // child 0: the trigger named by the square number
            GameObject trigger = Go(n.ToString(), s.transform);
            trigger.transform.localPosition = new Vector3(MiddleRadius, 0, 0);
            BoxCollider box = Add<BoxCollider>(trigger);
            box.isTrigger = true;
            // Along x the box spans radii 3.75 to 11.75, which covers every spot from 5.5 to 10.
            // Its depth is the chord of half a stair's turn on either side at the middle radius: 2
            // × 7.75 × sin(5.295°) ≈ 1.43.
            box.size = new Vector3(8f, 40f, 2f * MiddleRadius * Mathf.Sin(StairTurn * 0.5f * Mathf.Deg2Rad));
            // child 1: snake marker (its second child hides on the tail), child 2: the door, child 3: ladder marker
            GameObject snakeMark = Go("SnakeSymbol", s.transform);
            Go("Body", snakeMark.transform);
            Go("Head", snakeMark.transform);
            GameObject door = Go("Door", s.transform);
            door.transform.localPosition = new Vector3(MiddleRadius, 0, 0);
            Go("DoorFrame", door.transform);
            Animator doorAnim = Add<Animator>(door);
            // The door fires OnDoorOpen halfway through opening and DoorCameraShake at 0.3 of
            // closing.
            doorAnim.AddClipEvent("IsOpen", 0.5f, "OnDoorOpen");
            doorAnim.AddClipEvent("!IsOpen", 0.3f, "DoorCameraShake");
            sc.doorAnimator = doorAnim;
            sc.thisDoorAnimation = Add<DorrAnimationController>(door);
            Go("LadderSymbol", s.transform);
            // child 4: the signage board with its number
            GameObject sign = Go("Signage", s.transform);
            // The signage hangs 2 above the middle point.
            sign.transform.localPosition = new Vector3(MiddleRadius, 2, 0);
            sc.stairNumber = Add<TextMesh>(Go("Number", sign.transform));
            sc.stairNumber.text = n.ToString();
            sc.signageBoard = sign.transform;
            // differentStairPosParent[i] is player i's spot, from radius 10 for player 0 down to
            // 5.5 for player 3.
            for (int i = 0; i < SpotRadius.Length; i++)
            {
                Transform spot = Go("Spot" + (i + 1), s.transform).transform;
                spot.localPosition = new Vector3(SpotRadius[i], 0, 0);
                sc.differentStairPosParent.Add(spot);
            }
            sc.middlePoint = Go("Middle", s.transform).transform;
            sc.middlePoint.localPosition = new Vector3(MiddleRadius, 0, 0);
            // GetChild(3) finds the ladder symbol only while the child order above holds. A child
            // added before LadderSymbol would shift it.
            sc.ladderSymbolPos = s.transform.GetChild(3);
            sc.snakeSymbolPos = snakeMark.transform;
        }

        // ---------- scene 2: back to the menu ----------
        static void BuildReset()
        {
            // No FillAll runs here, so ResetGame stays in the pending list until the next FillAll.
            Add<ResetGame>(Go("ResetGame", null));
        }

        // ---------- prefabs ----------
        static GameObject PiecePrefab(int i)
        {
            // Prefab names run Character1 to Character8 for i 0 to 7.
            GameObject p = Engine.CreatePrefab("Character" + (i + 1));
            BuildPiece(p);
            // This fills the piece and every component still pending from the scene being built.
            FillAll();
            return p;
        }

        static void BuildPiece(GameObject p)
        {
            // Before stair 1 on the start line; players stand 3 apart towards the axis (GameManager.CreatePlayers).
            p.transform.position = new Vector3(16f, 0, 0);
            // The CharacterController is added before PlayerControl.
            Add<CharacterController>(p);
            GameObject model = Go(p.name + "Model", p.transform);
            Animator anim = Add<Animator>(model);
            // IsFallDown fires Scream at 0.1 and OnFallDown at 0.5. The walk fires leftFoot and
            // rightFoot at 0.2 and 0.45.
            anim.AddClipEvent("IsFallDown", 0.5f, "OnFallDown");
            anim.AddClipEvent("IsFallDown", 0.1f, "Scream");
            anim.AddClipEvent("isWalking", 0.2f, "leftFoot");
            anim.AddClipEvent("isWalking", 0.45f, "rightFoot");
            anim.AddClipEvent("Climb", 0.5f, "OnClimb");
            anim.AddClipEvent("DisMount", 0.5f, "OnDismount");
            PlayerControl pc = Add<PlayerControl>(p);
            pc.walkSpeed = 5f;
            pc.thisAnimator = anim;
            pc.climbController = Add<ClimbAnimationControl>(model);
            pc.clothesRef.AddRange(PieceOutfits(p.transform));
            // StairFloor sets the piece's height as it enters each stair's trigger.
            Add<StairFloor>(p);
        }

        static GameObject UICharacterPrefab(int i)
        {
            GameObject p = Engine.CreatePrefab("UICharacter" + (i + 1));
            UICharacter(p, i);
            FillAll();
            return p;
        }

        // A character as the menus show it: its Animator and the config that names it and gives its id.
        static void UICharacter(GameObject go, int i)
        {
            Add<Animator>(go);
            UICharacterConfig c = Add<UICharacterConfig>(go);
            c.characterName = "Character" + (i + 1);
            // characterID equals the list index i that PlayerManager uses.
            c.characterID = i;
        }

        static GameObject DicePrefab(string name)
        {
            GameObject p = Engine.CreatePrefab(name);
            // Each dice prefab gets a Rigidbody, a BoxCollider and Dice; FillAll then fills them.
            Add<Rigidbody>(p);
            Add<BoxCollider>(p);
            Add<Dice>(p);
            FillAll();
            return p;
        }

        static GameObject LadderSetupPrefab()
        {
            GameObject p = Engine.CreatePrefab("DefaultLadderSetup");
            GameObject beam = Go("Ladder Particles", p.transform);
            // The helix sits under the particle object, and LadderAnimationControl lives next to
            // the helix's Animator.
            GameObject helix = Go("HelixBase", beam.transform);
            Animator anim = Add<Animator>(helix);
            anim.AddClipEvent("isOpen", 0.5f, "OnLadderOpen");
            anim.AddClipEvent("isClose", 0.5f, "OnLadderClose");
            Add<LadderAnimationControl>(helix);
            Go("LadderParts", p.transform);
            return p;
        }

        // ---------- helpers ----------
        static readonly List<Component> built = new List<Component>();

        public static T Add<T>(GameObject go) where T : Component => (T)Add(go, typeof(T));

        static Component Add(GameObject go, Type t)
        {
            // Fill runs right away without objects, so wiring such as pm.characterTypes.Add works
            // on a list Fill has created.
            Component c = go.AddComponent(t);
            Fill(c, false);
            built.Add(c);
            return c;
        }

        static GameObject Go(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            // The object is deactivated before it is parented.
            if (!active) go.SetActive(false);
            // An object without a parent keeps the pose new GameObject gives it.
            if (parent != null)
            {
                // As a scene file holds it: the local pose is the child's own, not kept from the world.
                go.transform.SetParent(parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
            return go;
        }

        // A UI object: a RectTransform, and a component of the given type.
        static GameObject Ui(string name, Transform parent, Type component = null, bool active = true)
        {
            GameObject go = Go(name, parent, active);
            // The RectTransform is added directly, so it is neither filled nor tracked in built. A
            // component passed in goes through Add and is both.
            go.AddComponent(typeof(RectTransform));
            if (component != null) Add(go, component);
            return go;
        }

        /// <summary>
        /// Entries are "DeclaringType.field". Fill matches against the type that declares the
        /// field, so an entry must name that class and not a subclass.
        /// </summary>
        static readonly HashSet<string> SetByGame = new HashSet<string>
        {
            "DiceSwipeControl.orignalDice", "CameraScenematic.targetBoy", "GameManager.Boy",
        };

        // Missing art: every serialized engine-typed field of the components built so far that was left unset gets a
        // blank placeholder, lists an empty list, curves without keys a straight line 0 -> 1 over 1 s.
        // Game classes are never made up here.
        static void FillAll()
        {
            // Each pending component gets its placeholders once; the list is then emptied, so the
            // next FillAll handles only newer components.
            foreach (Component c in built.ToArray())
                Fill(c, true);
            built.Clear();
        }

        // Values Unity's deserializer never leaves null (lists, arrays, strings, curves) are set when the component is
        // added; object placeholders once the builder has wired what it wires.
        static void Fill(Component c, bool objects)
        {
            // The walk climbs from the component's own class through its base classes and stops at
            // the first type from Unity's assembly, so only fields the game declares are touched.
            // DeclaredOnly makes each class's fields, private ones included, appear once, at their
            // own level.
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity would serialize are handled: public ones or those marked
                    // SerializeField, and never readonly ones. Names in SetByGame are skipped.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || SetByGame.Contains(t.Name + "." + f.Name))
                        continue;
                    object v = f.GetValue(c);
                    Type ft = f.FieldType;
                    if (ft == typeof(AnimationCurve))
                    {
                        AnimationCurve curve = v as AnimationCurve;
                        // A curve that is null or has no keys becomes a straight line from (0, 0)
                        // to (1, 1).
                        if (curve == null || curve.length == 0)
                            f.SetValue(c, AnimationCurve.Linear(0f, 0f, 1f, 1f));
                    }
                    else if (ft == typeof(string))
                    {
                        if (v == null) f.SetValue(c, "");
                    }
                    else if (ft.IsArray)
                    {
                        if (v == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        if (v == null) f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (objects && typeof(UnityEngine.Object).IsAssignableFrom(ft) && !(v is UnityEngine.Object o && o))
                    {
                        // The placeholder is named after the field, e.g. "GameManager.stairs" for
                        // a field stairs declared by GameManager.
                        object p = Placeholder(ft, t.Name + "." + f.Name);
                        if (p != null) f.SetValue(c, p);
                    }
                }
        }

        static object Placeholder(Type ft, string name)
        {
            // Fields typed with the game's own classes stay null.
            if (ft.Assembly == typeof(GameManager).Assembly)
                return null;
            if (ft == typeof(GameObject))
                return Go(name, holder);
            if (ft == typeof(Transform))
                return Go(name, holder).transform;
            // Engine types that are not components, and abstract component types, get no
            // placeholder.
            if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract)
                return null;
            GameObject go = Go(name, holder);
            // If the new object already carries the component, that one is returned rather than
            // adding a second.
            Component existing = go.GetComponent(ft);
            return existing != null ? existing : go.AddComponent(ft);
        }

    }

    /// <summary>
    /// Stands in for the stair meshes a CharacterController walks on: a piece entering a stair's trigger stands on that stair's floor.
    /// </summary>
    public class StairFloor : MonoBehaviour
    {
        void OnTriggerEnter(Collider stair)
        {
            Vector3 p = transform.position;
            // The trigger's parent is its Stair object, so the piece takes that stair's height and
            // keeps its x and z. With the tower at the origin, entering stair 10 sets y to 15.26.
            p.y = stair.transform.parent.position.y;
            transform.position = p;
        }
    }
}
