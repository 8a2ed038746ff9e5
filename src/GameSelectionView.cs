/// <summary>
/// Turns the game-mode buttons into a player count and a route to the name-entry panel. The four
/// local buttons share StarGameWithPlayer, which stores the count, fades to the name panel and then
/// loads scene index 1. The three network buttons instead mark a network game without Facebook, set
/// the count and the wait text, and fade from this panel to the name panel. Every route queues the
/// name panel's SetTextFields as a fade action, and that method reads the count and flags set here.
/// </summary>
public class GameSelectionView : Singleton<GameSelectionView>
{
	private void OnEnable()
	{
	}

	public void OnBack()
	{
		// Passes no panel in the first array and only this panel in the second.
		UIManager.Instance.alphaView.DoFadeInOutInTime(null, new UnityEngine.GameObject[]
		{
			base.gameObject
		}, null, null, null, 1f, 0f);
	}

	public void SinglePlayerSelection()
	{
		this.StarGameWithPlayer(1);
	}

	public void MultiPlayerTwo()
	{
		this.StarGameWithPlayer(2);
	}

	public void MultiPlayerThree()
	{
		this.StarGameWithPlayer(3);
	}

	public void MultiPlayerFour()
	{
		this.StarGameWithPlayer(4);
	}

	public void NWMultiPlayerTwo()
	{
		// These flags steer UserName.SetTextFields: a network game without Facebook shows a single
		// name field, whatever playerCount holds.
		UIManager.Instance.isMultiplayerSelected = true;
		UIManager.Instance.playerCount = 2;
		UIManager.Instance.popUps.SetTextToWaitPanel("Connecting To Room...");
		UIManager.Instance.isFacebookSelected = false;
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.userNamePanel.gameObject
		}, new UnityEngine.GameObject[]
		{
			UIManager.Instance.gameSelection.gameObject
		}, new System.Action[]
		{
			delegate()
			{
				UIManager.Instance.userNamePanel.SetTextFields();
			}
		}, null, null, 0.5f, 0f);
	}

	public void NWMultiPlayerThree()
	{
		UIManager.Instance.isMultiplayerSelected = true;
		UIManager.Instance.playerCount = 3;
		UIManager.Instance.popUps.SetTextToWaitPanel("Connecting To Room...");
		UIManager.Instance.isFacebookSelected = false;
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.userNamePanel.gameObject
		}, new UnityEngine.GameObject[]
		{
			UIManager.Instance.gameSelection.gameObject
		}, new System.Action[]
		{
			delegate()
			{
				UIManager.Instance.userNamePanel.SetTextFields();
			}
		}, null, null, 0.5f, 0f);
	}

	public void NWMultiPlayerFour()
	{
		UIManager.Instance.isMultiplayerSelected = true;
		UIManager.Instance.playerCount = 4;
		UIManager.Instance.popUps.SetTextToWaitPanel("Connecting To Room...");
		UIManager.Instance.isFacebookSelected = false;
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.userNamePanel.gameObject
		}, new UnityEngine.GameObject[]
		{
			UIManager.Instance.gameSelection.gameObject
		}, new System.Action[]
		{
			delegate()
			{
				UIManager.Instance.userNamePanel.SetTextFields();
			}
		}, null, null, 0.5f, 0f);
	}

	private void StarGameWithPlayer(int numberOfPlayers)
	{
		// Set before the fade so the queued SetTextFields shows this many name fields.
		UIManager.Instance.playerCount = numberOfPlayers;
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.userNamePanel.gameObject
		}, new UnityEngine.GameObject[]
		{
			UIManager.Instance.mainView.gameObject,
			UIManager.Instance.gameSelection.gameObject
		}, new System.Action[]
		{
			delegate()
			{
				UIManager.Instance.userNamePanel.SetTextFields();
			}
		}, null, null, 0.5f, 0f);
		// Loads scene build index 1 right after starting the fade, not from its completion
		// actions.
		UnityEngine.Application.LoadLevel(1);
	}
}
