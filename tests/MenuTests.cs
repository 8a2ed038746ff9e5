/*
 * Drives the game's three menus through the shared GameFixture and checks what each leaves behind:
 * a main screen (MainScreenUIManager), a uGUI set of panels and an NGUI set. MenuTests starts
 * games from the main screen and reads the players, panels, music and turn state that follow.
 * OtherMenuTests starts games from the uGUI and NGUI menus. It also checks that volumes, effects
 * speed and the shake or swipe choice carry across menus and into the stored preferences. Each
 * test boots its own scene before touching any UI.
 */
using Host;
using UnityEngine;
using Xunit;
using static GameFixture;

public class MenuTests
{
    [Fact]
    public void StartAppliesStoredVolumesAndPlaysMenuMusic()
    {
        // Both volumes are stored in the setup callback, ahead of the Engine.Step that runs the
        // scene's start-up, so start-up finds them already saved.
        Boot(() =>
        {
            PlayerPrefs.SetFloat("SNL_MUSIC_VOL", 0.25f);
            PlayerPrefs.SetFloat("SNL_SFX_VOL", 0.5f);
        });
        Engine.Step();

        Assert.Equal("MenuMusic", AudioController.CurrentMusic);
        AudioController audio = SingletonMonoBehaviour<AudioController>.Instance;
        Assert.Equal(0.25f, audio._GetCategory("Music").Volume);
        // The one sound volume covers all six effect categories, so a stored 0.5 gives 0.5 on
        // each.
        foreach (string c in new[] { "SFX", "Snake", "Ladder", "Door", "Character", "Dice" })
            Assert.Equal(0.5f, audio._GetCategory(c).Volume);
        MainScreenUIManager menu = MainUIManager.instance.mainScreen.GetComponent<MainScreenUIManager>();
        Assert.True(menu.gameObject.activeInHierarchy);
        Assert.Equal(0.25f, menu.musicSlider.value);
        Assert.Equal(0.5f, menu.soundSlider.value);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TwoPlayerGameFromTheMenuHasTheTypedAndDefaultNamesAndAwaitsTheFirstThrow()
    {
        // Only the first name is typed, so the second player keeps the default name Player2.
        GameManager gm = Start(2, "Ann");

        Assert.Equal(new[] { "Ann", "Player2" }, gm.Players.ConvertAll(p => p.name));
        // Two players use panels 0 and 1 while panels 2 and 3 stay hidden, and each piece's
        // playerId matches its index.
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i, Piece(i).playerId);
            Assert.True(Panel(i).gameObject.activeSelf);
            Assert.False(Panel(i + 2).gameObject.activeSelf);
        }
        Assert.Equal("Player2", Panel(1).playerName.text);
        Assert.False(UIManager.Instance.isOnePlayerAI);
        // The first player, index 0, holds the opening turn with the dice ready to throw.
        Assert.Same(Piece(0), gm.currentPlayer);
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Assert.False(MainUIManager.instance.mainScreen.activeSelf);
        Assert.False(MainUIManager.instance.loadingScreen.activeSelf);
        Assert.Equal("GameplayMusic", AudioController.CurrentMusic);
        Assert.Equal(GameStatus.DiceMode, gm.gameState);
        Assert.True(DiceSwipeControl.Instance.isDiceThrowable);
    }

    [Fact]
    public void TheNameScreensMiddlePanelSlidesInToItsPlace()
    {
        Boot();
        Engine.Step();
        MainUIManager main = MainUIManager.instance;
        PlayerNameScreen screen = main.playerEditingScreen.GetComponent<PlayerNameScreen>();
        // The resting position is read before the screen opens, so it is the spot the slide-in
        // must end on.
        Vector2 laid = screen.middlePanel.anchoredPosition;
        main.OpenPlayerEditingScreen();
        // After 60 frames the slide must have finished exactly on its resting spot, not short of
        // it or past it.
        Engine.Step(60);
        Assert.Equal(laid, screen.middlePanel.anchoredPosition);
    }

    [Fact]
    public void OnePlayerGameFromTheMenuPlaysTheBot()
    {
        GameManager gm = Start(1, "Ann");

        // One human player sets the AI flag and fills the second seat with BOT, whose piece and
        // panel use index 1.
        Assert.True(UIManager.Instance.isOnePlayerAI);
        Assert.Equal(new[] { "Ann", "BOT" }, gm.Players.ConvertAll(p => p.name));
        Assert.Equal(1, Piece(1).playerId);
        Assert.Equal("BOT", Panel(1).playerName.text);
        Assert.True(Panel(1).gameObject.activeSelf);
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Assert.True(DiceSwipeControl.Instance.isDiceThrowable);
        Assert.Equal(GameStatus.DiceMode, gm.gameState);
    }
}

public class OtherMenuTests
{
    [Fact]
    public void UguiMenuStartsALocalGameWithTheTypedNamesThatTakesTheFirstThrow()
    {
        Boot(menu: "ugui");
        new Player(_ => { }).StartUgui(2, new[] { "Ann", "Bob" });
        GameManager gm = GameManager.Instance;

        Assert.Equal(new[] { "Ann", "Bob" }, gm.Players.ConvertAll(p => p.name));
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        // The name panel closes once the game begins, and one swipe counts as the first throw.
        Assert.False(UIManager2.instance.userNamePanel.gameObject.activeSelf);
        Swipe();
        Assert.Equal(1, Throws);
    }

    [Fact]
    public void NguiMenuStartsAGameAgainstTheBotWithTheTypedNameThatTakesTheFirstThrow()
    {
        Boot(menu: "ngui");
        new Player(_ => { }).StartNgui(1, new[] { "Ann" });
        GameManager gm = GameManager.Instance;

        Assert.True(UIManager.Instance.isOnePlayerAI);
        Assert.Equal(new[] { "Ann", "BOT" }, gm.Players.ConvertAll(p => p.name));
        Assert.Equal("BOT", Panel(1).playerName.text);
        Assert.Equal("Ann's Turn", UIManager2.instance.gamePlayPanel.informationText.text);
        Swipe();
        Assert.Equal(1, Throws);
        // The counter returns to 0 only after the bot has taken its turn, which must bring the
        // throw count to 2 within 5000 frames.
        Assert.True(Engine.RunUntil(() => gm.turnCounter == 0 && Throws == 2, 5000));
    }

    [Fact]
    public void EachMenusSettingsSetTheVolumesAndFxSpeedAndKeepThem()
    {
        Boot();
        Engine.Step();
        // All three menus write the same stored volumes, and each opens showing what the one
        // before it set.
        MainScreenUIManager menu3d = MainUIManager.instance.mainScreen.GetComponent<MainScreenUIManager>();
        menu3d.musicSlider.value = 0.2f;
        menu3d.OnChangeMusicValue();
        menu3d.soundSlider.value = 0.3f;
        menu3d.OnChangeSoundValue();
        Kept(0.2f, 0.3f);

        SettingPanelView ugui = UIManager2.instance.settingPanel;
        UIManager2.instance.homePanel.OnSettings();
        Assert.Equal(0.2f, ugui.musicSlider.value);
        ugui.musicSlider.value = 0.4f;
        ugui.OnChangeMusicValue();
        ugui.soundSlider.value = 0.5f;
        ugui.OnChangeSoundValue();
        // An effects slider at 1 gives twice normal speed, a timeScale of 2, while the NGUI speed
        // slider at 0 further down brings it back to 1.
        ugui.fxSlider.value = 1f;
        ugui.OnChangeFxValue();
        Kept(0.4f, 0.5f);
        Assert.Equal(2f, Time.timeScale);
        ugui.OnBack();
        Assert.True(Engine.RunUntil(() => !ugui.gameObject.activeSelf, 100));
        // The slider is moved without calling OnChangeFxValue, so reopening must show the stored 1
        // again rather than the unsaved 0.
        ugui.fxSlider.value = 0f;
        UIManager2.instance.homePanel.OnSettings();
        Assert.Equal(1f, ugui.fxSlider.value);

        SettingsView ngui = UIManager.Instance.settings;
        UIManager.Instance.mainView.OnSettings();
        // The NGUI settings view does not open in the same frame, hence the wait.
        Assert.True(Engine.RunUntil(() => ngui.gameObject.activeSelf, 100));
        Assert.Equal(0.4f, ngui.musicSlider.value);
        Assert.Equal(1f, ngui.fxSpeedSlider.value);
        ngui.musicSlider.value = 0.6f;
        ngui.MusicSlider();
        ngui.sfxSlider.value = 0.7f;
        ngui.SFXSlider();
        ngui.fxSpeedSlider.value = 0f;
        ngui.FXSpeedSlider();
        Kept(0.6f, 0.7f);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Checks a volume pair both on the live audio categories and in PlayerPrefs; with a default of
    /// 1, a missing key fails, since no call expects 1.
    /// </summary>
    static void Kept(float music, float sfx)
    {
        AudioController audio = SingletonMonoBehaviour<AudioController>.Instance;
        Assert.Equal(music, audio._GetCategory("Music").Volume);
        Assert.Equal(music, PlayerPrefs.GetFloat("SNL_MUSIC_VOL", 1));
        foreach (string c in new[] { "SFX", "Snake", "Ladder", "Door", "Character", "Dice" })
            Assert.Equal(sfx, audio._GetCategory(c).Volume);
        Assert.Equal(sfx, PlayerPrefs.GetFloat("SNL_SFX_VOL", 1));
    }

    [Fact]
    public void ShakeChosenInTheNguiSettingsHoldsInTheNextGame()
    {
        Boot(menu: "ngui");
        Engine.Step();
        SettingsView settings = UIManager.Instance.settings;
        UIManager.Instance.mainView.OnSettings();
        Assert.True(Engine.RunUntil(() => settings.gameObject.activeSelf, 100));
        UIToggle shake = settings.transform.FindChild("Toggle - Shake").GetComponent<UIToggle>();
        UIToggle swipe = settings.transform.FindChild("Toggle - Swipe").GetComponent<UIToggle>();
        // Turning swipe on and then shake on leaves swipe off, so the two toggles exclude each
        // other.
        swipe.value = true;
        shake.value = true;
        Assert.False(swipe.value);
        settings.OnBack();
        // Waits until alphaView hides again after leaving the settings, then starts a game.
        Assert.True(Engine.RunUntil(() => !UIManager.Instance.alphaView.gameObject.activeSelf, 200));

        new Player(_ => { }).StartNgui(2, new[] { "Ann", "Bob" });
        // With shake chosen, a swipe throws nothing and a shake throws once.
        Swipe();
        Assert.Equal(0, Throws);
        Shake();
        Assert.Equal(1, Throws);

        // Choosing swipe again clears the shake flag held in DataManagaer.
        swipe.value = true;
        Assert.False(Singleton<DataManagaer>.Instance.shake);
    }
}
