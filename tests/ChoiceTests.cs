/*
 * Makes character, outfit, die and tower choices through the handlers of the 3D, ugui and ngui
 * menus, then starts a game with Play and checks that its pieces, outfits and dice prefab match.
 * Animated panels are advanced with Engine.Step or RunUntil between calls. A handler called while
 * a panel still slides can be ignored, or can act on whatever is then in front. Rolls reads each
 * roll from DiceSwipeControl once the score panel shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameFixture;

// Choices made in the menus with the handlers their buttons call, seen in the game that starts after them.
public class ChoiceTests
{
    /// <summary>
    /// Parallel arrays indexed by die number, pairing each prefab name with its face count; die 1
    /// is the octagonal die with 8 faces.
    /// </summary>
    static readonly string[] DicePrefabs = { "RegularDice", "OctagonalDice", "TriangularDice" };
    static readonly int[] Faces = { 6, 8, 4 };

    [Fact]
    public void TheCharacterChosenForAPlayerInThe3DMenuIsThatPlayersPiece()
    {
        Boot();
        Engine.Step();
        MainUIManager main = MainUIManager.instance;
        CharacterSelectionScreen screen = main.characterSelectionScreen.GetComponent<CharacterSelectionScreen>();
        // Picks the second player (index 1), so the choices below are made for that player's
        // piece.
        PlayerManager.instance.SetCurrentPlayer(1);
        main.OpenCharacterSelectionScreen();
        Assert.True(Engine.RunUntil(() => main.characterSelectionScreen.activeSelf, 100));
        Assert.Equal("Character1", screen.characterName.text);
        // After each press the test waits until the first button is enabled again, so the next
        // press is not made while the carousel still moves.
        screen.OnCharacterRightButtonPressed();
        Assert.True(Engine.RunUntil(() => screen.characterButtons[0].enabled, 100));
        screen.OnCharacterRightButtonPressed();
        Assert.True(Engine.RunUntil(() => screen.characterButtons[0].enabled, 100));
        screen.OnPetLeftButtonPressed();
        Assert.True(Engine.RunUntil(() => screen.petButtons[0].enabled, 100));
        Assert.Equal("Character7", screen.characterName.text);
        Assert.Equal("Pet4", screen.petName.text);
        // Shown again, the screen previews the chosen pet too.
        main.OpenMainScreen();
        Assert.True(Engine.RunUntil(() => !main.characterSelectionScreen.activeSelf, 100));
        main.OpenCharacterSelectionScreen();
        Assert.True(Engine.RunUntil(() => main.characterSelectionScreen.activeSelf, 100));
        // Exactly one child: reopening previews the chosen pet once.
        Assert.Equal(1, screen.petSetPoint.childCount);
        // A third player's character set by number.
        int first = PlayerManager.instance.playerCharacters[0];
        // Player index 2 gets character 4 and pet 1; names run one above the index, so this shows
        // as Character5Model.
        PlayerManager.instance.SetCharacterAndPetOfPlayer(2, 4, 1);

        // Back to the name screen, names, start.
        Play(3, "Ann", "Bob", "Cy");

        // Stored indexes are one below the shown names: character 6 is Character7, and pet 3 is
        // Pet4.
        Assert.Equal(6, PlayerManager.instance.playerCharacters[1]);
        Assert.Equal(3, PlayerManager.instance.playerpets[1]);
        Assert.Equal("Character7Model", Piece(1).thisAnimator.name);
        Assert.Equal("Character5Model", Piece(2).thisAnimator.name);
        Assert.Equal("Character" + (first + 1) + "Model", Piece(0).thisAnimator.name);
    }

    [Fact]
    public void TheNguiCharacterPanelSlidesOnceItsCharactersAreInAndReopensAtTheFirstWithItsOutfits()
    {
        Boot(menu: "ngui");
        CharacterSelection panel = UIManager.Instance.characterSelectionPanel;
        Engine.Step(30);
        // Renamed so that a panel reopening on character 1 would list Cape; the labels below show
        // that it reopens on the first character instead.
        panel.uiCharacters[1].GetComponent<CharacterConfig>().clothes[0].name = "Cape";
        panel.SlideRight();
        Assert.True(Engine.RunUntil(() => !panel.isPanelRunning, 100));
        panel.OnBackButton();
        Assert.True(Engine.RunUntil(() => !panel.gameObject.activeSelf, 200));

        panel.gameObject.SetActive(true);
        Engine.Step();
        for (int i = 0; i < panel.clothSelectionPanelParent.childCount; i++)
            Assert.Equal("Outfit" + (i + 1), panel.clothSelectionPanelParent.GetChild(i).GetComponent<UILabel>().text);
        // Ignored while the characters slide in. Only the later slide counts, so the selection
        // ends at 1, not 2.
        panel.SlideRight(); // while the characters slide in
        Engine.Step(30);
        panel.SlideRight();
        Assert.True(Engine.RunUntil(() => !panel.isPanelRunning, 100));
        Assert.Equal(1, panel.currentSelectedCharacter);
    }

    [Theory]
    [InlineData("ugui")]
    [InlineData("ngui")]
    public void TheOutfitChosenInAMenuIsWornByThePlayersPieceAndNotByTheBot(string menu)
    {
        Boot(menu: menu);
        Engine.Step();
        if (menu == "ugui")
        {
            UIManager2.instance.homePanel.OnUpgrades();
            UIManager2.instance.shopPanel.OnSelectPlayer();
            Engine.Step();
            // With three outfits the arrows wrap: three rights go 1, 2, 0, and the left goes back
            // round to 2.
            CharacterClothChange cloth = UIManager2.instance.characterSelectionPanel.transform.GetChild(0).GetComponent<CharacterClothChange>();
            cloth.OnRightArrow();
            cloth.OnRightArrow();
            cloth.OnRightArrow();
            cloth.OnLeftArrow();
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(cloth.characterClothes, c => c.activeSelf));
            UIManager2.instance.characterSelectionPanel.OnBack();
            UIManager2.instance.shopPanel.OnBack();
        }
        else
        {
            // The panel shows its characters sliding in; the outfit arrows dress the one in front.
            CharacterSelection panel = UIManager.Instance.characterSelectionPanel;
            Engine.Step(30);
            // One step left from the first outfit wraps to the third, the same outfit the ugui
            // branch reaches.
            panel.ClothSlideLeft();
            Assert.Equal(new[] { false, false, true }, panel.uiCharacters[0].GetComponent<CharacterConfig>().clothes.ConvertAll(c => c.activeSelf));
            panel.OnSelectionDone();
            Assert.True(Engine.RunUntil(() => !UIManager.Instance.alphaView.gameObject.activeSelf, 200));
            Assert.False(panel.gameObject.activeSelf);
        }

        Play(menu, 1, "Ann");

        Assert.Equal(new[] { false, false, true }, Piece(0).clothesRef.ConvertAll(c => c.activeSelf));
        // The bot's piece wears none of the outfits.
        Assert.DoesNotContain(Piece(1).clothesRef, c => c.activeSelf);
    }

    /// <summary>
    /// die is the index each branch ends on. The 3D left button and the ngui slide right reach die
    /// 1 (octagonal); the ugui left arrows reach die 2 (triangular).
    /// </summary>
    [Theory]
    [InlineData("3d", 1)]
    [InlineData("ugui", 2)]
    [InlineData("ngui", 1)]
    public void TheDieChosenInEachMenuIsTheDieOfTheNextGame(string menu, int die)
    {
        Boot(menu: menu);
        Engine.Step();
        if (menu == "3d")
        {
            MainUIManager main = MainUIManager.instance;
            main.OpenDiceSelectionScreen();
            Assert.True(Engine.RunUntil(() => main.diceSelectionScreen.activeSelf, 100));
            DiceSelectionScreen screen = main.diceSelectionScreen.GetComponent<DiceSelectionScreen>();
            screen.OnDiceLeftButtonPressed();
            Assert.Same(screen.DicePoints[1].GetChild(0), screen.GetCurrentDice());
            main.OpenMainScreen();
        }
        else if (menu == "ngui")
        {
            // Over the game scene; the dice slide in, one slide right brings the next die to the front.
            DiceSelection panel = UIManager.Instance.diceSelectionPanel;
            panel.gameObject.SetActive(true);
            Engine.Step(30);
            panel.SlideRight();
            Assert.True(Engine.RunUntil(() => !panel.isPanelRunning, 100));
            panel.SelectDice();
            Assert.True(Engine.RunUntil(() => !UIManager.Instance.alphaView.gameObject.activeSelf, 200));
        }
        else
        {
            UIManager2.instance.homePanel.OnUpgrades();
            UIManager2.instance.shopPanel.OnSelectDice();
            DiceSelectionView view = UIManager2.instance.diceSelectionPanel;
            Engine.Step();
            view.OnLeftArrow();
            // The arrow is also passed to every die item under the view, and each moves its own
            // die; children without an IndividualDice are skipped.
            for (int i = 0; i < view.transform.childCount; i++)
                view.transform.GetChild(i).GetComponent<IndividualDice>()?.OnLeftArrow();
            Engine.Step(20);
            // The chosen die stands enlarged to 3 in the front slot, positions[1].
            Assert.Equal(Vector3.one * 3, view.currentDice.localScale);
            Assert.Equal(view.positions[1], view.currentDice.localPosition);
            view.OnBack();
            UIManager2.instance.shopPanel.OnBack();
        }

        GameManager gm = Play(menu, 2, "Ann", "Bob");

        // Instantiate names each copy after its prefab with "(Clone)".
        Assert.NotNull(GameObject.Find(DicePrefabs[die] + "(Clone)"));
        // Four rolls, each within 1 to the chosen die's face count.
        Assert.All(Rolls(gm, 4), r => Assert.InRange(r, 1, Faces[die]));
    }

    [Fact]
    public void TheNguiDicePanelSlidesOnceItsDiceAreInAndSelectsTheFrontDieMidSlide()
    {
        Boot(menu: "ngui");
        DiceSelection panel = UIManager.Instance.diceSelectionPanel;
        panel.gameObject.SetActive(true);
        // Ignored, since the dice have not finished sliding in.
        panel.SlideRight(); // while the dice slide in
        Engine.Step(30);
        panel.SlideRight();
        Assert.True(Engine.RunUntil(() => !panel.isPanelRunning, 100));
        // This slide starts moving die 1 away, but SelectDice one step later still takes it, so
        // currentDice is 1, not 2.
        panel.SlideRight();
        Engine.Step(); // the octagonal die starts to leave the front
        panel.SelectDice();
        Assert.True(Engine.RunUntil(() => !UIManager.Instance.alphaView.gameObject.activeSelf, 200));
        Assert.Equal(1, Singleton<DataManagaer>.Instance.currentDice);
    }

    [Fact]
    public void The3DCarouselsGlideTheCameraOrbitTheTowerAndHandTheirChoicesToTheGame()
    {
        Boot();
        Engine.Step();
        UIController ui = UIController.instance;
        Transform camera = ui.transform;

        ui.OpenCharacterSelectionView();
        // Twelve steps let the camera finish gliding to the selection point.
        Engine.Step(12);
        Assert.True(Vector3.Distance(ui.characterSelectionPoint.position, camera.position) < 0.01f);
        CharacterSelectionSubScreen.instance.OnRightButtonPressed();
        CharacterSelectionSubScreen.instance.OnRightButtonPressed();
        Engine.Step(12);
        // Two presses shift the character list to x = -8 and make character 2 current. Closing
        // leaves only that character shown.
        Assert.True(Vector3.Distance(new Vector3(-8, 0, 0), ui.characterListParent.localPosition) < 0.01f);
        ui.CloseCharacterSelectionScreen();
        Engine.Step(12);
        Assert.True(Vector3.Distance(ui.initialCameraPoint.position, camera.position) < 0.01f);
        Assert.False(MainScreenPanel.instance.characterSelectionSubScreen.activeSelf);
        for (int i = 0; i < ui.characterListParent.childCount; i++)
            Assert.Equal(i == 2, ui.characterListParent.GetChild(i).gameObject.activeSelf);

        ui.OpenDiceSelectionView();
        DiceSelectionSubScreen.instance.OnRightButtonPressed();
        Engine.Step(12);
        ui.CloseDiceSelectionView();

        ui.OpenTowerSelectionView();
        Engine.Step(12);
        ShowcaseCamera orbit = camera.GetComponent<ShowcaseCamera>();
        Assert.True(orbit.enabled);
        Vector3 before = camera.forward;
        // A touch dragged 200 pixels right turns the orbiting camera; SetTouches with no arguments
        // then lifts it.
        Input.SetTouches(new Touch(new Vector2(100, 100), Vector2.zero, TouchPhase.Began));
        Engine.Step();
        Input.SetTouches(new Touch(new Vector2(300, 100), new Vector2(200, 0), TouchPhase.Moved));
        Engine.Step(5);
        Input.SetTouches();
        Assert.True(Vector3.Distance(before, camera.forward) > 0.02f, "the camera did not orbit");
        TowerSelectionSubScreen.instance.OnRightButtonPressed();
        ui.CloseTowerSelectionView();
        Assert.False(orbit.enabled);
        // One right press makes tower 1 current, and closing the view turns the orbit off.
        Assert.Same(ui.towerListParent.GetChild(1), ui.currentTower);

        Play(1, "Ann");

        // Character 2, chosen above, shows as Character3Model, and the dice right press chose the
        // octagonal die.
        Assert.Equal("Character3Model", Piece(0).thisAnimator.name);
        Assert.NotNull(GameObject.Find("OctagonalDice(Clone)"));
    }

    [Fact]
    public void TheShopPanelsOpenAndClose()
    {
        Boot();
        Engine.Step();
        MainScreenUIManager menu = MainUIManager.instance.mainScreen.GetComponent<MainScreenUIManager>();
        Vector2 buttons = menu.mainScreenButtonPanel.anchoredPosition;
        menu.OpenUpgradesPanel();
        Engine.Step(12);
        Assert.True(menu.upgradeSelectionPanel.gameObject.activeSelf);
        // Opening upgrades slides the button panel 1000 to the right, and closing slides it back.
        Assert.Equal(buttons + new Vector2(1000, 0), menu.mainScreenButtonPanel.anchoredPosition);
        menu.CloseUpgradePanel();
        Engine.Step(12);
        Assert.False(menu.upgradeSelectionPanel.gameObject.activeSelf);
        Assert.Equal(buttons, menu.mainScreenButtonPanel.anchoredPosition);
        // A menu whose upgrades panel is laid out off the origin slides it to and from its own place.
        menu.upgradeSelectionPanel.anchoredPosition = new Vector2(0, 120);
        MainScreenUIManager laid = Object.Instantiate(menu.gameObject).GetComponent<MainScreenUIManager>();
        laid.OpenUpgradesPanel();
        Engine.Step(12);
        Assert.Equal(new Vector2(0, 120), laid.upgradeSelectionPanel.anchoredPosition);
        laid.CloseUpgradePanel();
        Engine.Step(12);
        // Closed, the panel rests 1000 below its own place: 120 - 1000 = -880.
        Assert.Equal(new Vector2(0, -880), laid.upgradeSelectionPanel.anchoredPosition);
        Object.Destroy(laid.gameObject);

        UIManager2 ui2 = UIManager2.instance;
        UpgradesView shop = ui2.shopPanel;
        ui2.homePanel.OnUpgrades();
        Engine.Step(20);
        Assert.True(shop.gameObject.activeSelf);
        // After twenty steps the shop has scaled up to full size.
        Assert.Equal(Vector3.one, shop.transform.localScale);
        shop.OnShop();
        Assert.True(ui2.inAppPanel.gameObject.activeSelf);
        ui2.inAppPanel.OnPurchaseCandies(100);
        ui2.inAppPanel.OnBack();
        Assert.False(ui2.inAppPanel.gameObject.activeSelf);
        shop.OnSelectEnvironment();
        Engine.Step();
        ui2.towerSelectionPanel.OnRightArrow();
        Engine.Step(20);
        // One right arrow moves the tower strip to x = -300.
        Assert.Equal(new Vector3(-300, 0, 0), ui2.towerSelectionPanel.towerParent.localPosition);
        ui2.towerSelectionPanel.OnBack();
        shop.OnBack();
        Engine.Step(20);
        Assert.False(shop.gameObject.activeSelf);
    }

    // Swipes the given number of throws, each played out until the next player may throw; returns the rolls.
    static List<int> Rolls(GameManager gm, int throws)
    {
        List<int> rolls = new List<int>();
        for (int t = 0; t < throws; t++)
        {
            int turn = gm.turnCounter;
            Swipe();
            // The score panel shows the thrown value, so diceCount is read once it is up.
            Assert.True(Engine.RunUntil(() => UIManager2.instance.scoreEffectPanel.gameObject.activeSelf, 200));
            rolls.Add(DiceSwipeControl.Instance.diceCount);
            // Waiting for the turn to pass and the die to be throwable again keeps the next swipe
            // from landing mid-move.
            Assert.True(Engine.RunUntil(() => gm.turnCounter != turn && DiceSwipeControl.Instance.isDiceThrowable, 5000));
        }
        return rolls;
    }
}
