/// <summary>
/// Name-entry panel shown before a game starts. Enabling it opens the panel with the pop-up
/// animation, starts the gameplay music and sets the game state to dice mode. SetTextFields shows
/// as many name fields as the mode needs, using playerCount and the flags set by the menus.
/// OnClickOk either records local names and creates the players 0.4 s later, or stores one network
/// name and, for a guest, fades to the wait pop-up and connects to the server. In every case it
/// closes the panel and sets gameStart.
/// </summary>
public class UserName : UnityEngine.MonoBehaviour
{
	public System.Collections.Generic.List<UIInput> playerName = new System.Collections.Generic.List<UIInput>();

	public System.Collections.Generic.List<UILabel> playerLabel = new System.Collections.Generic.List<UILabel>();

	public static UserName Instance;

	public string networkUserName;

	public System.Collections.Generic.List<string> names;

	private void Awake()
	{
		UserName.Instance = this;
	}

	private void OnEnable()
	{
		UIManager.Instance.popUps.OpenSpecificPanel(base.transform, 0.3f);
		SoundManager.soundInstance.PlayGamePlayMusic();
		GameManager.Instance.gameState = GameStatus.DiceMode;
	}

	public void SetTextFields()
	{
		for (int i = 0; i < 4; i++)
		{
			this.playerName[i].gameObject.SetActive(false);
			this.playerLabel[i].gameObject.SetActive(false);
		}
		int fieldCount = 0;
		// A local game shows playerCount fields and a network guest gets one. A Facebook network
		// game keeps fieldCount at 0 and shows none.
		if (!UIManager.Instance.isMultiplayerSelected)
		{
			fieldCount = UIManager.Instance.playerCount;
		}
		else if (!UIManager.Instance.isFacebookSelected)
		{
			fieldCount = 1;
		}
		for (int j = 0; j < fieldCount; j++)
		{
			this.playerName[j].gameObject.SetActive(true);
			this.playerLabel[j].gameObject.SetActive(true);
		}
	}

	public void OnClickOk()
	{
		if (!UIManager.Instance.isMultiplayerSelected)
		{
			this.AddPlayerNames();
			// Invoked by name after 0.4 s, so renaming CreatePlayers silently stops player
			// creation.
			base.Invoke("CreatePlayers", 0.4f);
		}
		else
		{
			this.AddPlayerNameAsPlayer();
		}
		UIManager.Instance.popUps.CloseSpecificPanel(base.transform, 0.25f);
		if (!UIManager.Instance.isFacebookSelected && UIManager.Instance.isMultiplayerSelected)
		{
			UIManager.Instance.popUps.SetTextToWaitPanel("Connecting to Server ...");
			UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
			{
				UIManager.Instance.popUps.gameObject
			}, new UnityEngine.GameObject[]
			{
				UIManager.Instance.multiPlayerOptions.gameObject
			}, new System.Action[]
			{
				new System.Action(UIManager.Instance.popUps.NotifyWait),
				new System.Action(Network.Instance.connectToServer)
			}, null, null, 0.5f, 0f);
		}
		GameManager.Instance.gameStart = true;
	}

	private void AddPlayerNameAsPlayer()
	{
		// A blank field becomes Player.
		if (this.playerName[0].value == string.Empty)
		{
			this.networkUserName = "Player";
		}
		else
		{
			this.networkUserName = this.playerName[0].value;
		}
	}

	private void AddPlayerNames()
	{
		this.names = new System.Collections.Generic.List<string>();
		this.names.Clear();
		UIManager2.instance.gamePlayPanel.SetPlayersAccordingToMode(false);
		for (int i = 0; i < UIManager.Instance.playerCount; i++)
		{
			// A blank field gets a seat-based name: with three players and the second field empty,
			// that seat becomes Player2.
			if (this.playerName[i].value != string.Empty)
			{
				this.names.Add(this.playerName[i].value);
				UIManager.Instance.inGameView.playerTag[i].text = this.playerName[i].value;
			}
			else
			{
				this.names.Add("Player" + (i + 1));
				UIManager.Instance.inGameView.playerTag[i].text = "Player" + (i + 1);
			}
			// totalPlayers must have at least playerCount entries.
			UIManager2.instance.gamePlayPanel.totalPlayers[i].playerName.text = this.names[i];
		}
		// A single local player gets the BOT in seat 1, as UserNameView does.
		if (UIManager.Instance.playerCount == 1)
		{
			this.names.Add("BOT");
			UIManager2.instance.gamePlayPanel.totalPlayers[1].playerName.text = "BOT";
		}
	}

	public void CreatePlayers()
	{
		// A single human plays against the AI. Otherwise one player is created per seat.
		if (UIManager.Instance.playerCount == 1)
		{
			GameManager.Instance.CreateAI();
		}
		else
		{
			GameManager.Instance.CreatePlayers(UIManager.Instance.playerCount);
		}
	}
}
