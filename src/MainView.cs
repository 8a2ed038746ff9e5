/// <summary>
/// Main menu buttons: Play and Settings each pass their panel as the only array to the fade helper
/// over one second, while Upgrades and Info do nothing.
/// </summary>
public class MainView : Singleton<MainView>
{
	private void OnEnable()
	{
	}

	public void OnPlay()
	{
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.gameSelection.gameObject
		}, null, null, null, null, 1f, 0f);
	}

	public void OnSettings()
	{
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.settings.gameObject
		}, null, null, null, null, 1f, 0f);
	}

	public void OnUpgrades()
	{
	}

	public void OnInfo()
	{
	}
}
