/*
 * Shared menu state reached through the static Instance. It holds references to each UI panel plus
 * mode flags such as isMultiplayerSelected and playerCount, which GamePlayView reads to build its
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour 
{
    public static UIManager Instance;
    internal bool isMultiplayerSelected;
    internal int playerCount;
	internal bool isOnePlayerAI;
	public bool isFacebookSelected;

	public AlphaView alphaView;
	public MainView mainView;
	public SettingsView settings;
	public GameSelectionView gameSelection;
	public PopUp popUps;
	public PrivateRoomView privateRoom;
	public InGame inGameView;
    public MultiPlayerOptions multiPlayerOptions;
    public InGameTimer inGameTimer;
    public NetworkPanel nwPanel;
    public UserName userNamePanel;
    public ScoreEffectsVisualizations scoreEffect;
    public CharacterSelection characterSelectionPanel;
    public DiceSelection diceSelectionPanel;
    public PauseScreen pausePanel;
    internal GameObject [] players;
	void Awake()
	{
		// Cleared in Awake, so each load starts with no AI opponent.
		isOnePlayerAI=false	;
        Instance = this;
    }

	void Start ()
	{
        // Each volume is written back to itself, and the effect speed is reset to 0 once at start.
        DataManagaer.Instance.musicVolume = DataManagaer.Instance.musicVolume;
        DataManagaer.Instance.sfxVolume = DataManagaer.Instance.sfxVolume;
        DataManagaer.Instance.fxSpeed = 0;
    }

    public void activeTimer()
    {
        // Forwards to the in-game timer panel.
        inGameTimer.activeTimer();
    }
}
